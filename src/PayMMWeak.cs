/*
 * Configures a second SMS billing channel with the same catalogue of goods under its own id
 * series. InitPlugin relies on the base to store the callback target and fetch the current Android
 * activity. It then sends that activity Init with this channel's id, key, receiver and method. Buy
 * falls through to the base, which calls the activity's Billing with the item id and a count of 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayMMWeak : PaySMSBase {
    public override void InitData()
    {
        channelName = "MMWeak";
        itemList = new List<PayItem>();
        itemList.Add(new PayItem("30000878327801", "测试购买", 0, 0));
        itemList.Add(new PayItem("30000884467801", "0.01元大礼包", 0.01f, 500, 3));
        itemList.Add(new PayItem("30000884467802", "新兵大礼包", 5, 1500, 12, 1));
        itemList.Add(new PayItem("30000884467803", "天使大礼包", 8, 500, 3));
        itemList.Add(new PayItem("30000884467804", "至尊大礼包", 15, 500, 3));
        itemList.Add(new PayItem("30000884467805", "解锁全部关卡", 10, 500, 3));
        itemList.Add(new PayItem("30000884467806", "解锁生存模式", 5, 500, 3));
        itemList.Add(new PayItem("30000884467807", "龙之逆鳞升6级", 4, 500, 3));
        itemList.Add(new PayItem("30000884467808", "雷云风暴升6级", 5, 500, 3));
        itemList.Add(new PayItem("30000884467809", "宝石世界升6级", 5, 500, 3));
        itemList.Add(new PayItem("30000884467810", "2000糖果", 3, 2000));
        itemList.Add(new PayItem("30000884467811", "6000糖果", 8, 6000));
        itemList.Add(new PayItem("30000884467812", "12000糖果", 12, 12000));
        itemList.Add(new PayItem("30000884467813", "30宝石", 5, 30));
        itemList.Add(new PayItem("30000884467814", "100宝石", 10, 100));
        itemList.Add(new PayItem("30000884467815", "240宝石", 15, 240));

        Debug.Log("PayMMWeak Init Data END!");
    }

    public override void InitPlugin(string _receiverName, string _receiveMethod) {
        base.InitPlugin(_receiverName, _receiveMethod);
        if (Content != null)
        {
            string gameId = "YOUR_MM_WEAK_APP_ID";
            string gameKey = "YOUR_MM_WEAK_APP_KEY";
            // Init is sent only after the base has found an activity; with no activity,
            // billingSupported is left untouched while the end-of-setup log still prints.
            Content.Call("Init", gameId, gameKey, _receiverName, _receiveMethod);
            billingSupported = true;
        }
        Debug.Log("PayMMWeak Init Plugin END! _receiverName=" + _receiverName + ", _receiveMethod=" + _receiveMethod);
    }

    public override void Buy(PayItem _item)
    {
        base.Buy(_item);
    }
}
