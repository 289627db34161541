/*
 * Base of the pay channels: the channel's name, its catalogue (filled by InitData, indexed by the
 * buyers) and whether it can bill. InitPlugin tells the channel where its answers go (the
 * receiver object's name and method, sent "<item id>|<code>"); Buy bills one item.
 * billingSupported starts true: PayGameBase bills through CmBillingAndroid and never sets it,
 * while the SMS channels set it again once their activity has taken Init.
 */
using System.Collections.Generic;

public class PayBase {
    public string channelName;
    public List<PayItem> itemList;
    public bool billingSupported = true;

    public virtual void InitData() {
    }

    public virtual void InitPlugin(string _receiverName, string _receiveMethod) {
    }

    public virtual void Buy(PayItem _item) {
    }
}
