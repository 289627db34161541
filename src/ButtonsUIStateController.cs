/*
 * Highlights one of three tab buttons: each OnClick method resets every button to its inactive
 * sprite, then gives button 0, 1 or 2 its active sprite.
 */
using UnityEngine;

public class ButtonsUIStateController : MonoBehaviour
{

    //方便可以直接修改在Inspector面板上的主题
    public string[] activeSpriteNames;

    public string[] inactiveSpriteNames;
    public UISprite[] buttonGroup;

    public void SetBack_State()
    {
        for (int i = 0; i < buttonGroup.Length; i++)
        {
            // The name arrays are read by the same index, so each needs at least as many entries
            // as buttonGroup.
            buttonGroup[i].spriteName = inactiveSpriteNames[i];
        }
    }

    public void OnClick_ChangeState_Shop()
    {
        SetBack_State();
        buttonGroup[0].spriteName = activeSpriteNames[0];
    }

    public void OnClick_ChangeState_Diamond()
    {
        SetBack_State();
        buttonGroup[1].spriteName = activeSpriteNames[1];
    }

    public void OnClick_ChangeState_Upgrade()
    {
        SetBack_State();
        buttonGroup[2].spriteName = activeSpriteNames[2];
    }

}
