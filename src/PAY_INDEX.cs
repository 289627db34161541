/* Catalogue indexes of the two unlock purchases in every pay channel's itemList. */
public enum PAY_INDEX
{
	PI_ALL_LEVEL = 5,		// 解锁全部关卡
	PI_SURVIVAL_MODE = 6,	// 解锁生存模式
}
