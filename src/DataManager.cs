/*
 * Prepares the game's static tables at start-up (GameRunningData.Start): the level data, then the
 * formations its ranges name.
 */
public static class DataManager
{
    public static void LoadAll()
    {
        LevelStaticData.Load();
        FormationStaticInfo.GetInstance().Load();
    }
}
