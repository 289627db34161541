// Stand-in for NGUI's UILocalize: setting value puts the text into the UILabel on the same object.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string value
	{
		set { GetComponent<UILabel>().text = value; }
	}
}
