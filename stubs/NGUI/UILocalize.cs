// Stand-in for NGUI's UILocalize: setting value puts the text into the UILabel on the same object;
// a key set on the object is looked up in Localization when it starts.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	public string value
	{
		set { GetComponent<UILabel>().text = value; }
	}

	void Start()
	{
		if (!string.IsNullOrEmpty(key))
		{
			value = Localization.Get(key);
		}
	}
}
