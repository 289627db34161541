/*
 * One entry of a pay channel's catalogue: the billing id, its name, its price and what it gives.
 * The counts follow the catalogue: a pack has one (its candy, or its gems for a gem pack), the
 * small gifts two (candy, gems), the new-soldier gift three (candy, gems, bombs).
 */
public class PayItem {
    public string id;
    public string name;
    public float cash;
    public int count;
    public int gemCount;
    public int bombCount;

    public PayItem(string _id, string _name, float _cash, int _count, int _gemCount = 0, int _bombCount = 0) {
        id = _id;
        name = _name;
        cash = _cash;
        count = _count;
        gemCount = _gemCount;
        bombCount = _bombCount;
    }
}
