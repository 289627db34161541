// Stand-in for NGUI's Localization: the loaded language's dictionary, read from a text asset of
// `KEY = value` lines (split at the first " = ", since keys may hold spaces, '/' and '%').
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> m_Dictionary = new Dictionary<string, string>();

	public static void Load(TextAsset kAsset)
	{
		m_Dictionary.Clear();
		foreach (string kLine in kAsset.text.Split('\n'))
		{
			int nIndex = kLine.IndexOf(" = ");
			if (nIndex > 0)
			{
				m_Dictionary[kLine.Substring(0, nIndex).Trim()] = kLine.Substring(nIndex + 3).TrimEnd('\r');
			}
		}
	}

	// The text for key, or the key itself when the language has none.
	public static string Get(string kKey)
	{
		string kValue;
		return m_Dictionary.TryGetValue(kKey, out kValue) ? kValue : kKey;
	}
}
