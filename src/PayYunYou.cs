/*
 * Sets up a further billing channel that needs an app id, a key and a channel id. InitPlugin calls
 * the base to store where results go and to get the Android activity, then sends Init those three
 * values followed by the receiver and method. Buy bypasses the base and sends Billing both the
 * item id and the cash value of the catalogue entry as text.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayYunYou : PaySMSBase
{
    public override void InitData()
    {
        channelName = "PC_YUNYOU";
        itemList = new List<PayItem>();
     
        itemList.Add(new PayItem("000", "测试购买", 0, 0));
        itemList.Add(new PayItem("9074152401", "1元大礼包", 1, 500, 3));
        itemList.Add(new PayItem("9074152801", "新兵大礼包", 5, 1500, 12, 1));
        itemList.Add(new PayItem("9074153101", "天使大礼包", 8, 500, 3));
        itemList.Add(new PayItem("9074153801", "至尊大礼包", 15, 500, 3));
        itemList.Add(new PayItem("9074153301", "解锁全部关卡", 10, 500, 3));
        itemList.Add(new PayItem("9074152801", "解锁生存模式", 5, 500, 3));
        itemList.Add(new PayItem("9074152701", "龙之逆鳞升6级", 4, 500, 3));
        itemList.Add(new PayItem("9074152801", "雷云风暴升6级", 5, 500, 3));
        itemList.Add(new PayItem("9074152801", "宝石世界升6级", 5, 500, 3));
        itemList.Add(new PayItem("9074152601", "2000糖果", 3, 2000));
        itemList.Add(new PayItem("9074153101", "6000糖果", 8, 6000));
        itemList.Add(new PayItem("9074153501", "12000糖果", 12, 12000));
        itemList.Add(new PayItem("9074152801", "30宝石", 5, 30));
        itemList.Add(new PayItem("9074153301", "100宝石", 10, 100));
        itemList.Add(new PayItem("9074153801", "240宝石", 15, 240));

        Debug.Log(channelName + " Init Data END!");
    }

    public override void InitPlugin(string _receiverName, string _receiveMethod)
    {
        Debug.Log("InitPlugin--------------------");
        base.InitPlugin (_receiverName, _receiveMethod);
        if (Content != null)
        {
            Debug.Log("Content.Call Init--------------------");
            string appid = "YOUR_YUNYOU_APP_ID";
            string appkey = "YOUR_YUNYOU_APP_KEY";
            string channel_id = "YOUR_YUNYOU_CHANNEL_ID";
            Content.Call("Init", appid, appkey, channel_id, _receiverName, _receiveMethod);
            // Set only when the activity exists; InitPlugin must run before Buy, or every purchase
            // is silently skipped.
            billingSupported = true;
        }
        Debug.Log(channelName + " Init Plugin END! _receiverName=" + _receiverName + ", _receiveMethod=" + _receiveMethod);
    }

    public override void Buy(PayItem _item)
    {
        if (Content != null)
        {
            Debug.Log("Billing--------------------");
            // Appending string.Empty turns the cash number into a string; for example, a cash of 5
            // is sent as "5".
            Content.Call("Billing", _item.id, _item.cash + string.Empty);
        }
    }
}
