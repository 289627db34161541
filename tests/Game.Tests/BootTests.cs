/*
 * Smoke tests of start-up and the first level. Boot runs Logo until Main loads, and the fresh
 * profile then holds the pumpkin fence at level 1. PlayLevel(1) then opens the Game scene, where
 * the first zombie's y must fall over one second.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void LogosLeadToMainWithTheProfileAndServerTimeLoaded()
    {
        Boot();
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.NotNull(GameRunningData.m_pInstance);
        Assert.Equal(FENCE_TYPE.FENCE_PUMPKIN, Data.m_CurrentFenceType);
        Assert.Equal(1, Data.m_CurrentFenceLevels[(int)FENCE_TYPE.FENCE_PUMPKIN]);
        // Polled frame by frame for up to 5 s, since the date string starts empty and fills only
        // once the server time has been read.
        RunUntil(() => ServerTime.m_pIns.DateString != string.Empty, 5f);
    }

    [Fact]
    public void StoryLevelOneStartsWithZombiesWalkingDown()
    {
        Boot();
        PlayLevel(1);
        Assert.Equal("Game", Application.loadedLevelName);
        // PlayLevel has already closed every start tip, so time runs at full speed.
        Assert.Equal(1f, Time.timeScale);
        RunUntil(() => EnemyManager.m_pInstance.m_EnemyAlive.Count > 0, 10f);
        GameObject zombie = EnemyManager.m_pInstance.m_EnemyAlive[0];
        float y = zombie.transform.position.y;
        Run(1f);
        Assert.True(zombie.transform.position.y < y);
    }
}
