/*
 * A zombie of type ENEMY_PUMPKINMAN that, after ZombieBase's own Die, hands CANDY_NUM (5) candies
 * to the static delegate_GetCandy, which all pumpkin men share; with no subscriber no candy is
 * given.
 */
using UnityEngine;

// The pumpkin man (ENEMY_PUMPKINMAN): a zombie that, killed, gives candy to the player.
public class PumpkinMan : ZombieBase
{
    public delegate void Delegate_GetCandy(int kCandyNum);
    public static Delegate_GetCandy delegate_GetCandy;

    public delegate void Delegate_HidePlayingWin();
    public static Delegate_HidePlayingWin delegate_HidePlayingWin;

    const int CANDY_NUM = 5;            // 击杀获得的糖果

    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }

    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_PUMPKINMAN;
    }

    public override void Die()
    {
        base.Die();
        if (delegate_GetCandy != null)
        {
            delegate_GetCandy(CANDY_NUM);
        }
    }
}
