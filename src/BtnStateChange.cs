/*
 * Highlights one button in a group: every sprite gets the inactive name first, then the chosen one
 * gets the active name.
 */
using UnityEngine;

public class BtnStateChange : MonoBehaviour
{
    //按钮选中时的主题
    public string activeSpriteName;
    //按钮未选中时的主题
    public string inActiveSpriteName;

    //方便可以直接修改在Inspector面板上的主题
    public UISprite[] btnSpriteGroup;

    public void OnClick_Active(int kIndex)
    {
        SetAllInActiveState();
        if (kIndex > btnSpriteGroup.Length)
        {
            Debug.LogError("按钮索引设置不正确");
        }
        // kIndex is one-based, so kIndex 1 highlights btnSpriteGroup[0].
        btnSpriteGroup[kIndex - 1].spriteName = activeSpriteName;
    }

    //将物体设置任势为未选中
    private void SetAllInActiveState()
    {
        for (int i = 0; i < btnSpriteGroup.Length; i++)
        {
            btnSpriteGroup[i].spriteName = inActiveSpriteName;
        }
    }
    
}
