/*
 * Pooled combo counter that shows the score singleton's current combo count near the hit point,
 * with a milestone comment sprite at certain counts.
 */
using UnityEngine;

public class ComboEffect : EffectBase
{
    public UILabel m_ComboCountLbl = null;
    public Transform m_ComboPos = null;
    public UISprite m_ComboComment = null;
    public Transform m_ComboCommentObj = null;
    string[] COMMENT_SPRITES_NAMES = { "03_Interface_Combo_Notice1", "03_Interface_Combo_Notice2", "03_Interface_Combo_Notice3",
                                       "03_Interface_Combo_Notice4", "03_Interface_Combo_Notice5"};
    protected override void Init()
    {
        m_EffectType = EFFECT_TYPE.EFFECT_COMBO;
    }

    public override void PlayEffect(Vector3 kPos)
    {
        ShowComment();
        // Offsets the counter 0.2 right and 0.8 up from the hit point but keeps its own z, so its
        // layering under the combo parent does not change.
        m_ComboPos.position = new Vector3(kPos.x + 0.2f, kPos.y + 0.8f, m_ComboPos.position.z);
        gameObject.SetActive(true);
        m_ComboCountLbl.text = Score.m_pInstance.m_nComboCount.ToString();   
    }
     
    void ShowComment()
    {
        // Only exact counts get a comment: 5, 10, 15, 25 and 50 pick the five sprites in order,
        // and any other count, such as 12, clears the sprite name.
        switch (Score.m_pInstance.m_nComboCount)
        {
            case 5:
                m_ComboComment.spriteName = COMMENT_SPRITES_NAMES[0];
                break;
            case 10:
                m_ComboComment.spriteName = COMMENT_SPRITES_NAMES[1];
                break;
            case 15:
                m_ComboComment.spriteName = COMMENT_SPRITES_NAMES[2];
                break;
            case 25:
                m_ComboComment.spriteName = COMMENT_SPRITES_NAMES[3];
                break;
            case 50:
                m_ComboComment.spriteName = COMMENT_SPRITES_NAMES[4];
                break;
            default:
                m_ComboComment.spriteName = string.Empty;
                break;
        }
    }
}
