/*
 * The pay manager, living across scenes. From payChannel (an inspector setting) it builds that
 * channel, fills its catalogue and points its answers at this object's CallBack_BillingResult.
 * BuyItemTrigger bills the catalogue item at an index; the answer "<item id>|<code>" (code "1"
 * paid) raises OnBillingFinished and calls the buyer's success or failed callback. A channel that
 * cannot bill raises OnCannotPay and calls failed at once.
 */
using UnityEngine;

public class PGIAPManager : MonoBehaviour {
    public static PGIAPManager sharedInstance = null;

    public static event EventResultWithPayItem OnBillingStart;
    public static event EventResultWithPayItemResult OnBillingFinished;
    public static event EventResult OnRestoreFinished;
    public static event EventResultWithPayItem OnCannotPay;

    public bool debugMode = false;
    public PAY_CHANNEL payChannel = PAY_CHANNEL.PC_NONE;
    // The channel built from payChannel; null on a channel that has no class here.
    public PayBase payInfo = null;

    private PayItem m_BuyingItem = null;
    private EventResultWithPayItem m_Success = null;
    private EventResultWithPayItem m_Failed = null;

    void Awake() {
        sharedInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        switch (payChannel) {
            case PAY_CHANNEL.PC_MM_WEAK: payInfo = new PayMMWeak(); break;
            case PAY_CHANNEL.PC_MM_STRONG: payInfo = new PayMMStrong(); break;
            case PAY_CHANNEL.PC_GAME_BASE: payInfo = new PayGameBase(); break;
            case PAY_CHANNEL.PC_WOSTORE: payInfo = new PayWoStore(); break;
            case PAY_CHANNEL.PC_YUNYOU: payInfo = new PayYunYou(); break;
        }
        if (payInfo != null) {
            payInfo.InitData();
            payInfo.InitPlugin(gameObject.name, "CallBack_BillingResult");
        }
    }

    public void BuyItemTrigger(PAY_INDEX kIndex, EventResultWithPayItem kSuccess, EventResultWithPayItem kFailed) {
        BuyItemTrigger((int)kIndex, kSuccess, kFailed);
    }

    public void BuyItemTrigger(int kIndex, EventResultWithPayItem kSuccess, EventResultWithPayItem kFailed) {
        PayItem item = payInfo != null ? payInfo.itemList[kIndex] : null;
        if (payInfo == null || !payInfo.billingSupported) {
            if (OnCannotPay != null) OnCannotPay(item);
            kFailed(item);
            return;
        }
        m_BuyingItem = item;
        m_Success = kSuccess;
        m_Failed = kFailed;
        if (OnBillingStart != null) OnBillingStart(item);
        payInfo.Buy(item);
    }

    // The SMS channels keep no purchases to restore, so there is nothing to query.
    public void QueryInventory() {
    }

    // The channel's answer: "<item id>|<code>", code "1" paid, anything else not paid.
    void CallBack_BillingResult(string kResult) {
        PayItem item = m_BuyingItem;
        EventResultWithPayItem success = m_Success;
        EventResultWithPayItem failed = m_Failed;
        m_BuyingItem = null;
        m_Success = null;
        m_Failed = null;
        bool paid = kResult.EndsWith("|1");
        Debug.Log("PGIAPManager billing result: " + kResult);
        if (OnBillingFinished != null) OnBillingFinished(item, paid);
        if (paid) {
            if (success != null) success(item);
        } else if (failed != null) {
            failed(item);
        }
    }
}
