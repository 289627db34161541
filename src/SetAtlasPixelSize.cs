/*
 * Sizes UI art for the loaded scene as soon as the object wakes. In "Main" the effect atlas gets
 * pixel size 1 and the listed background, shop and gift sprites get fixed widths or heights. In
 * "Game" the atlas gets pixel size 4, and any other scene leaves it unchanged. The congrats
 * sprites are resized in every scene, and InitHelpTipsPixelSize can later set the atlas back to 4.
 */
using UnityEngine;

public class SetAtlasPixelSize : MonoBehaviour 
{

	public static SetAtlasPixelSize m_pInstance = null;
	
	void Awake()
    {
        m_pInstance = this;
		InitPixelAndPrefabSize();
	}




	public UIAtlas m_EffectAtlas;

	//这两个组件都是在设置界面的时候，因为固定像素差的问题，需要分别设置
	//默认设置为MATCH_HEIGHT的值
	public UISprite[] m_BG_width;
	public UISprite[] m_BG_Shop_height;
	public UISprite[] m_CongratsSprite;

	public UISprite m_BG_Gift_Android;
	public UISprite m_BG_Gift_IOS;
	
	void InitPixelSize()
	{
		if(Application.loadedLevelName == "Main")
		{
			m_EffectAtlas.pixelSize = 1f;
		}
		else if(Application.loadedLevelName == "Game")
		{
			m_EffectAtlas.pixelSize = 4f;
			return;
		}
	}

	void InitPrefabSize()
	{
		//在主场景的时候如此设置
		if(Application.loadedLevelName != "Main")
		{
			return;
		}

		for (int i = 0; i < m_BG_width.Length; i++)
		{
			m_BG_width[i].width = 340;

		}

		for (int i = 0; i < m_BG_Shop_height.Length; i++)
		{
			m_BG_Shop_height[i].height = 76;

		}

		m_BG_Gift_Android.width = 439;
		m_BG_Gift_IOS.width = 439;
		
	
	}

	void InitCongratsWinSize()
	{
		for (int i = 0; i < m_CongratsSprite.Length; i++)
		{
			m_CongratsSprite[i].width = 337 ;
			m_CongratsSprite[i].height = 269 ;
			
		}
	}

	public void InitPixelAndPrefabSize()
	{
		InitPixelSize();
		InitPrefabSize();
		InitCongratsWinSize();
	}

	public void InitHelpTipsPixelSize()
	{
		m_EffectAtlas.pixelSize = 4;
	}
}
