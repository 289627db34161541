/* Catalogue index of a gift in every pay channel's itemList (the in-game angel gift). */
public enum GIFT_TYPE
{
	GIFT_ANGEL = 3,		// 天使大礼包
}
