/*
 * Stretches a sprite between a source transform and the target point, then returns it to the pool
 * after half a second.
 */
using UnityEngine;
using System.Collections;

public class PassiveLitEffect : EffectBase
{
    public Transform m_LitSourcePos = null;

    protected override void Init()
    {
        m_EffectType = EFFECT_TYPE.EFFECT_PASSIVE_LIT;
    }

    public override void PlayEffect(Vector3 kPos)
    {
        //計算中心點
        float fCenterX = (m_LitSourcePos.position.x + kPos.x) * 0.5f;
        float fCenterY = (m_LitSourcePos.position.y + (kPos.y+ 0.4f)) * 0.5f;
        transform.position = new Vector3(fCenterX, fCenterY, -40000f);

        float fDegree;
        // The angle is unsigned (0 to 180), so the reference axis flips with the side. For
        // example, with the source at (0,0) and the target at (2,2), the midpoint y is 1.2, the
        // vector is (-2,-2), and its angle to -right is 45.
        if (fCenterY >= m_LitSourcePos.position.y)    //怪物在上面
        {        
            fDegree = Vector2.Angle(new Vector2(m_LitSourcePos.position.x - kPos.x, m_LitSourcePos.position.y - kPos.y), -Vector2.right);         
        }
        else
        {
            fDegree = Vector2.Angle(new Vector2(m_LitSourcePos.position.x - kPos.x, m_LitSourcePos.position.y - kPos.y), Vector2.right); 
        }
        transform.Rotate(0, 0, fDegree);

        float fDistance = Vector2.Distance(new Vector2(kPos.x, kPos.y), new Vector2(m_LitSourcePos.position.x, m_LitSourcePos.position.y));
        // The x scale is the distance over 4.5, so a 9-unit gap gives an x scale of 2.
        float scale = fDistance / 4.5f;
        transform.localScale = new Vector3(scale, 1, 1);

        gameObject.SetActive(true);
        StartCoroutine(WaitAndRemove(0.5f));
    }

    IEnumerator WaitAndRemove(float kWaitTime)
    {
        yield return new WaitForSeconds(kWaitTime);
        gameObject.SetActive(false);
        // The rotation is cleared because PlayEffect rotates relative to the current angle.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        EffectManager.m_pInstance.RemoveEffect(gameObject);
    }
}
