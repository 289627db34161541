/*
 * A singleton that persists across scene loads and, on Start, loads NGUI localization from a
 * Resources text asset for the language chosen in the Inspector.
 */
using UnityEngine;

public class LocalizationController : MonoBehaviour
{
    public static LocalizationController m_pInstance;  
    public LANGUAGE_TYPE m_DefaultLanguage;
    
	private string[] TextAssetNames = new string[]
    {
        "English", 
        "Chinese"
    };
 
	public void InitDefaultLanguage()
	{
		LoadLanguage(m_DefaultLanguage);
	}
	
    // 加载语言
    private bool LoadLanguage(LANGUAGE_TYPE kType)
    {
        // The enum's integer value indexes TextAssetNames, so 0 loads "English" and 1 loads
        // "Chinese"; a larger value throws before anything loads.
        TextAsset kLanguage = Resources.Load(TextAssetNames[(int)kType]) as TextAsset;

        if (kLanguage != null)
        {
            Localization.Load(kLanguage);
            return true;
        }
        else
        {
            Debug.LogError("没有该语言翻译的源文件");
            return false;
        }
    }

    void Awake()
    {
        m_pInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        //游戏初始化的时候加载默认的语言库
        InitDefaultLanguage();
    }
}
