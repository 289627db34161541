/*
 * Routes a channel's purchases through CmBillingAndroid instead of the activity calls inherited
 * from the base. InitData fills the catalogue, InitPlugin only records where results are sent, and
 * Buy passes that receiver and method to DoBilling, so InitPlugin must run before Buy.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayGameBase : PaySMSBase {
    public override void InitData()
    {
        channelName = "GameBase";
        itemList = new List<PayItem>();
     
        itemList.Add(new PayItem("001", "测试购买", 0, 0));
        itemList.Add(new PayItem("001", "0.01元大礼包", 0.01f, 500, 3));
        itemList.Add(new PayItem("001", "新兵大礼包", 5, 1500, 12, 1));
        itemList.Add(new PayItem("001", "天使大礼包", 8, 500, 3));
        itemList.Add(new PayItem("001", "至尊大礼包", 15, 500, 3));
        itemList.Add(new PayItem("001", "解锁全部关卡", 10, 500, 3));
        itemList.Add(new PayItem("001", "解锁生存模式", 5, 500, 3));
        itemList.Add(new PayItem("001", "龙之逆鳞升6级", 4, 500, 3));
        itemList.Add(new PayItem("001", "雷云风暴升6级", 5, 500, 3));
        itemList.Add(new PayItem("001", "宝石世界升6级", 5, 500, 3));
        itemList.Add(new PayItem("001", "2000糖果", 3, 2000));
        itemList.Add(new PayItem("001", "6000糖果", 8, 6000));
        itemList.Add(new PayItem("001", "12000糖果", 12, 12000));
        itemList.Add(new PayItem("001", "30宝石", 5, 30));
        itemList.Add(new PayItem("001", "100宝石", 10, 100));
        itemList.Add(new PayItem("001", "240宝石", 15, 240));

        Debug.Log(">>>>>>>>>>>" + channelName + " Init Data END!");
    }

    /// <summary>
    /// Does not call the base, so Agent and Content stay null and billingSupported is not set here;
    /// nothing in this class reads them.
    /// </summary>
    public override void InitPlugin(string _receiverName, string _receiveMethod)
    {
        receiverName = _receiverName;
        receiveMethod = _receiveMethod;
    }

    public override void Buy(PayItem _item)
    {
        // An id for which GetActivateFlag returns true is not billed again; Buy then returns
        // without any call or log.
        if (!CmBillingAndroid.Instance.GetActivateFlag(_item.id)) {
            CmBillingAndroid.Instance.DoBilling(true, true, _item.id, string.Empty, receiverName, receiveMethod);
        }
    }

    public bool IsMusicEnabled()
    {
        return CmBillingAndroid.Instance.IsMusicEnabled();
    }

    public void ExitWithUI()
    {
        CmBillingAndroid.Instance.ExitWithUI();
    }
}
