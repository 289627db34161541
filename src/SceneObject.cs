/*
 * Base class for scene enemies and items. Unity's Start and Update forward to the overridable Init
 * and ProcessLogic hooks, so subclasses override those hooks rather than the Unity methods.
 */
using UnityEngine;

/// <summary>
/// 场景上敌人和道具的基类
/// </summary>

public class SceneObject : MonoBehaviour {

    public Animator  m_animator;    // 用animator代替animation

    protected virtual void Start()
    {
        Init();
    }

    protected virtual void Update()
    {
        ProcessLogic();
    }

    protected virtual void Init()
    {

    }

    
    protected virtual void ProcessLogic()
    {

    }

    protected virtual void ProcessBombFly(){}                                       // 炸弹飞出去，到地面，消失

    protected virtual void MSG_ENEMY_BEHAVIOUR(MessageBase msg)                     // 设置敌人的状态
    {
    }
}
