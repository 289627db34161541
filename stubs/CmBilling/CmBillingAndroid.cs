// Stand-in for the CmBillingAndroid billing SDK (China Mobile game base): nothing is ever charged.
// DoBilling answers the receiver at once with the unpaid result "<id>|0".
using UnityEngine;

public class CmBillingAndroid
{
	public static readonly CmBillingAndroid Instance = new CmBillingAndroid();

	// No item is ever activated (bought) here.
	public bool GetActivateFlag(string kBillingIndex)
	{
		return false;
	}

	public void DoBilling(bool kUseSms, bool kIsRepeated, string kBillingIndex, string kCpParam, string kReceiverName, string kReceiveMethod)
	{
		GameObject.Find(kReceiverName).SendMessage(kReceiveMethod, kBillingIndex + "|0");
	}

	public bool IsMusicEnabled()
	{
		return true;
	}

	public void ExitWithUI()
	{
		Application.Quit();
	}
}
