/*
 * Base of a chain of responsibility for tips shown before a level runs. HandleMessage asks each
 * link in turn whether it applies. The first link that does shows its tip and the walk stops
 * there. If no link applies, the last one calls HandleWithTheEnd to restore play.
 * HandleNextMessage lets the walk go on past a link that answered, using the level id that link
 * stored.
 */
using UnityEngine;

public abstract class EnemyTipsBase
{
    // 获得下一个处理该消息对象 (也是出现级数上显数字越大的提示)
    protected EnemyTipsBase m_NextTip;

    /// <summary>
    /// Saved by HandleMessage so that Response and HandleNextMessage can use the level without a
    /// parameter.
    /// </summary>
    protected int m_nLevelId;

    protected abstract bool IsCanResponse(int kLevelId);
    protected abstract void Response();


    /// <summary>
    /// 设置下一个接受消息的对象
    /// </summary>
    public void SetNextTip(EnemyTipsBase kNextTip)
    {
        m_NextTip = kNextTip;
    }

    /// <summary>
    /// 返回下一个接受消息的对象
    /// </summary>
    public EnemyTipsBase GetNextTip()
    {
        return m_NextTip;
    }

    /// <summary>
    /// 处理当前接收到的消息
    /// </summary>
    public void HandleMessage(int kLevelId)
    {
        m_nLevelId = kLevelId;
        if (IsCanResponse(kLevelId))
        {
            Response();
        }
        else
        {
            if (m_NextTip != null)
            {
                m_NextTip.HandleMessage(kLevelId);
            }
            else
            {
                HandleWithTheEnd();
            }
        }
    }


    /// <summary>
    /// Continues from the link after this one with the level id stored by this link's last
    /// HandleMessage. On the last link it finishes the chain instead.
    /// </summary>
    public void HandleNextMessage()
    {
        if (m_NextTip != null)
        {
            m_NextTip.HandleMessage(m_nLevelId);
        }
        else
        {
            HandleWithTheEnd();
        }
    }

    /// <summary>
    /// Sets the time scale back to 1, which undoes the 0 set by ThreeStarTip, and allows forced
    /// pause again. If an item listener is registered it runs it, and it plays the dragon fence
    /// sound when that fence is active.
    /// </summary>
    private void HandleWithTheEnd()
    {
        TimeScaleToos.SetTimeScale(1f);
        GameRunningData.m_pInstance.m_bCanForcePause = true;

        if (LevelManager.delegate_ShowItem != null)
        {
            LevelManager.delegate_ShowItem();
            if (GameRunningData.m_pInstance.m_CurrentFenceType == FENCE_TYPE.FENCE_DRAGON)
            {
                PersistSoundController.m_pInstance.PlaySoundByName("FenceDrogon_Normal");
            }
        }
    }
}
