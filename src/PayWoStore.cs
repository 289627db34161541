/*
 * Sets up a store billing channel whose item ids are short sequential codes. InitPlugin calls the
 * base to save the callback target and get the Android activity. It then calls the activity's Init
 * with an empty first argument, "0" as the second, and the receiver and method. Buy talks to the
 * activity directly instead of using the base.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayWoStore : PaySMSBase {
    public override void InitData()
    {
        channelName = "PC_WOSTORE";
        itemList = new List<PayItem>();
     
        itemList.Add(new PayItem("000", "测试购买", 0, 0));
        itemList.Add(new PayItem("001", "1元大礼包", 1, 500, 3));
        itemList.Add(new PayItem("002", "新兵大礼包", 5, 1500, 12, 1));
        itemList.Add(new PayItem("003", "天使大礼包", 8, 500, 3));
        itemList.Add(new PayItem("004", "至尊大礼包", 15, 500, 3));
        itemList.Add(new PayItem("005", "解锁全部关卡", 10, 500, 3));
        itemList.Add(new PayItem("006", "解锁生存模式", 5, 500, 3));
        itemList.Add(new PayItem("007", "龙之逆鳞升6级", 4, 500, 3));
        itemList.Add(new PayItem("008", "雷云风暴升6级", 5, 500, 3));
        itemList.Add(new PayItem("009", "宝石世界升6级", 5, 500, 3));
        itemList.Add(new PayItem("010", "2000糖果", 3, 2000));
        itemList.Add(new PayItem("011", "6000糖果", 8, 6000));
        itemList.Add(new PayItem("012", "12000糖果", 12, 12000));
        itemList.Add(new PayItem("013", "30宝石", 5, 30));
        itemList.Add(new PayItem("014", "100宝石", 10, 100));
        itemList.Add(new PayItem("015", "240宝石", 15, 240));

        Debug.Log(channelName + " Init Data END!");
    }

    public override void InitPlugin(string _receiverName, string _receiveMethod)
    {
        Debug.Log("InitPlugin--------------------");
        base.InitPlugin(_receiverName, _receiveMethod);
        if (Content != null)
        {
            Debug.Log("Content.Call Init--------------------");
            // The argument order follows the other channels' Init calls: two setup values, then
            // the receiver name and method.
            Content.Call("Init", string.Empty, "0", _receiverName, _receiveMethod);
            billingSupported = true;
        }
        Debug.Log(channelName + " Init Plugin END! _receiverName=" + _receiverName + ", _receiveMethod=" + _receiveMethod);
    }

    public override void Buy(PayItem _item)
    {
        if (Content != null)
        {
            Debug.Log("Billing--------------------");
            // Unlike the base Buy, only the item id is passed, with no quantity, and without an
            // activity nothing happens, not even a log.
            Content.Call("Billing", _item.id);
        }
    }
}
