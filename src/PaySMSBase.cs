/*
 * Binds a pay channel to the Android host activity: InitPlugin stores the callback receiver and
 * method and fetches the current activity from UnityPlayer, and Buy forwards an item id to that
 * activity's Billing method.
 */
using UnityEngine;

public class PaySMSBase : PayBase {
    protected string receiverName;
    protected string receiveMethod;

    private AndroidJavaClass _agent;
    public AndroidJavaClass Agent { get { return _agent; } }
    private AndroidJavaObject _content;
    public AndroidJavaObject Content { get { return _content; } }

    public override void InitPlugin(string _receiverName, string _receiveMethod) {
        receiverName = _receiverName;
        receiveMethod = _receiveMethod;
        _agent = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _content = _agent.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("PaySMSBase Init Plugin END! _receiverName=" + _receiverName + ", _receiveMethod=" + _receiveMethod);
    }

    public override void Buy(PayItem _item) {
        // Content is null until InitPlugin runs; without it, Buy only logs.
        if (Content != null) {
            Content.Call("Billing", _item.id, 1);
        }
        Debug.Log("PaySMSBase Buy: itemID= " + _item.id);
    }
}
