/*
 * Sets up one SMS billing channel. InitData builds its catalogue, and InitPlugin first runs the
 * base setup to find the Android activity, then calls the activity's Init with this channel's app
 * id and key plus the callback target. Buy reuses the base call, which passes the item id and a
 * quantity of 1 to Billing. InitData and InitPlugin must both run before Buy, since the list and
 * the activity come from them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayMMStrong : PaySMSBase {
    public override void InitData()
    {
        channelName = "RunMMStrong";
        itemList = new List<PayItem>();

        itemList.Add(new PayItem("30000898967801", "测试购买", 0, 0));
        itemList.Add(new PayItem("30000898967801", "0.01元大礼包", 0.01f, 500, 3));
        itemList.Add(new PayItem("30000898967802", "新兵大礼包", 5, 1500, 12, 1));
        itemList.Add(new PayItem("30000898967803", "天使大礼包", 8, 500, 3));
        itemList.Add(new PayItem("30000898967804", "至尊大礼包", 15, 500, 3));
        itemList.Add(new PayItem("30000898967805", "解锁全部关卡", 10, 500, 3));
        itemList.Add(new PayItem("30000898967806", "解锁生存模式", 5, 500, 3));
        itemList.Add(new PayItem("30000898967807", "龙之逆鳞升6级", 4, 500, 3));
        itemList.Add(new PayItem("30000898967808", "雷云风暴升6级", 5, 500, 3));
        itemList.Add(new PayItem("30000898967809", "宝石世界升6级", 5, 500, 3));
        itemList.Add(new PayItem("30000898967810", "2000糖果", 3, 2000));
        itemList.Add(new PayItem("30000898967811", "6000糖果", 8, 6000));
        itemList.Add(new PayItem("30000898967812", "12000糖果", 12, 12000));
        itemList.Add(new PayItem("30000898967813", "30宝石", 5, 30));
        itemList.Add(new PayItem("30000898967814", "100宝石", 10, 100));
        itemList.Add(new PayItem("30000898967815", "240宝石", 15, 240));

        Debug.Log("PayMMStrong Init Data END!");
    }

    public override void InitPlugin(string _receiverName, string _receiveMethod) {
        base.InitPlugin(_receiverName, _receiveMethod);
        if (Content != null)
        {
            string gameId = "YOUR_MM_STRONG_APP_ID";
            string gameKey = "YOUR_MM_STRONG_APP_KEY";
            Content.Call("Init", gameId, gameKey, _receiverName, _receiveMethod);
            // billingSupported becomes true only when the activity was found and Init was sent;
            // with no activity it keeps whatever value it had.
            billingSupported = true;
        }
        Debug.Log("PayMMStrong Init Plugin END! _receiverName=" + _receiverName + ", _receiveMethod=" + _receiveMethod);
    }

    public override void Buy(PayItem _item)
    {
        base.Buy(_item);
    }
}
