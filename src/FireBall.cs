/*
 * Fire ball enemy that uses the zombie state machine but overrides movement, scaling and combat.
 * It falls straight down faster than its strategy speed and grows three times as much as a zombie
 * with distance. It deals a fixed 2 fence damage without sound, ignores fly messages and earns no
 * death score.
 */
using UnityEngine;


public class FireBall : ZombieBase 
{
	#region 父类方法
	protected override void ProcessLogic()
	{
        m_pState.ProcessLogic();
	}
 
    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.FIRE_BALL;
    }

	public override void RemoveEnemy()
	{
		base.RemoveEnemy();
        m_animator.SetBool("moving", true);
	}

	public override void Largen()
	{
		float fEnemyPosY = transform.position.y;
		if (fEnemyPosY >= Common.FAREST_POS_Y || fEnemyPosY <= Common.NEAREST_POS_Y)
			return;
		
		// With fratio 0 at the farthest row and 1 at the nearest, a fire ball halfway down gets
		// FIREBALL_ORIGIN_SCALE plus 1.5 times the normal scale range.
		float fratio = (Common.FAREST_POS_Y - gameObject.transform.position.y) / m_fDistance;

        float fScale = Common.FIREBALL_ORIGIN_SCALE + fratio * m_fScaleRange * 3.0f;

		transform.localScale = new Vector3(fScale, fScale, 1.0f);

	}

	public override void HandleLayer()
	{
        // The 5000 offset puts a fire ball 5000 lower in z than a regular zombie at the same
        // height.
        float fLayer = gameObject.transform.position.y * 10000f - 5000f;
		transform.position = new Vector3(transform.position.x, transform.position.y, fLayer); 
	}
    #region 攻击
    /// <summary>
    /// Fixed damage of 2 regardless of level or mode, and no attack sound, unlike the base version.
    /// </summary>
    protected override void AttackTrigger()
    {
        MyDebug.Log("AttackTrigger");
        m_bCanBeAttack = false;
        //计算栅栏伤害
        MessageBattleInfo kInfo = new MessageBattleInfo(2);
        //让栅栏受伤
        m_fence.SendMessage("ProcessState", kInfo);
    }
    #endregion

    #region Move
    public override void BeBombed(MessageBase kMsg)
    {
    }
    #endregion
   
    public override void EnemyTranslate()
    {
        // Horizontal speed is zero, and the vertical speed is the strategy's value minus 3 units
        // per second.
        transform.Translate(0 * Time.deltaTime,
                           (m_MoveStrategy.GetSpeedY(transform.position) -3)* Time.deltaTime,
                             0);
    }

	public override void MoveToAttack()
	{
		if (transform.position.y - (-4.0f) <= Common.FireBall_ATTACK_DISTANCE)
		{
			ChangeState(ENEMY_STATE.STATE_ATTACK);
			Debug.Log("ChangeAttack");
		}
	}

    public override void HitByLightning()
    {
        // A lightning hit counts as an ordinary hit, which the base class turns into the dead
        // state.
        BeAttack();
    }
    public override void GetScoreWhenLightning()
    { }

    public override void Die()
    {
        m_animator.SetInteger("dieType", 1);
    }

    public override void AttackSound()
    {
    }

    #region Combo and Achievement
    //不必加分
    public override void GetScoreWhenDead()
    { }
    #endregion
	#endregion
}
