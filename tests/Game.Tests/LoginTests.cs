/*
 * Drives the daily-login streak through saved profile keys. LastLoginYesterday writes the day, the
 * claimed flag and a last-login time one minute before today's midnight; each test then boots and
 * checks how the streak moved. One test claims the reward and restarts to show it is paid once.
 * The other points the server-time URL at a closed local port, so no date arrives.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
    // The profile as a player who logged in late yesterday evening on kDay and claimed it.
    static void LastLoginYesterday(int kDay)
    {
        PlayerPrefs.SetInt(ProfileManager.m_sSaveFile + "CurrentDay", kDay);
        PlayerPrefs.SetInt(ProfileManager.m_sSaveFile + "IsGot", 1);
        // Written in a fixed month-first format with the invariant culture, so the saved text does
        // not depend on the culture the process runs under.
        PlayerPrefs.SetString(ProfileManager.m_sSaveFile + "LastLoginDay", DateTime.Today.AddMinutes(-1).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
    }

    [Fact]
    public void YesterdaysLoginAdvancesTheDayAndItsAwardIsPaidOnce()
    {
        // The saved text is month-first. Under this day-first culture, the expected day 3 below
        // depends on the login date being read without the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // day first, dots between
        LastLoginYesterday(2);
        Boot();
        EveryDayUIController ui = Get<EveryDayUIController>();
        if (DateTime.Now.Hour < 3)
        {
            // The game's day starts at 3 am: before that, yesterday's login still counts as today.
            Assert.Equal(2, Data.m_nCurrentDay);
            Assert.True(Data.m_bIsGot);
            return;
        }
        Assert.Equal(3, Data.m_nCurrentDay);
        Assert.False(Data.m_bIsGot);
        Assert.True(ui.m_RedNotice.activeSelf);

        ui.OnClick_OpenEveryDayLogin();
        Assert.True(Named("m_EveryDayLoginWindow").activeSelf);
        // Day 3 is paid from index 2 of EVERYDAY_AWARDS, x as candy and y as gems. The balances
        // start at zero, so they equal the award exactly.
        ui.OnClick_GetLoginReward();
        Assert.Equal((int)Common.EVERYDAY_AWARDS[2].x, Data.m_nCandyNums);
        Assert.Equal((int)Common.EVERYDAY_AWARDS[2].y, Data.m_nGemNums);
        Assert.False(ui.m_RedNotice.activeSelf);
        Assert.False(Named("m_EveryDayLoginWindow").activeSelf);

        // The claimed flag survives the restart, so the second claim leaves both balances at the
        // single award.
        Restart();
        Assert.Equal(3, Data.m_nCurrentDay);
        Assert.True(Data.m_bIsGot);
        Assert.False(Get<EveryDayUIController>().m_RedNotice.activeSelf);
        Get<EveryDayUIController>().OnClick_GetLoginReward();
        Assert.Equal((int)Common.EVERYDAY_AWARDS[2].y, Data.m_nGemNums);
        Assert.Equal((int)Common.EVERYDAY_AWARDS[2].x, Data.m_nCandyNums);
    }

    // Without the server's date the saved streak stands, neither reset nor advanced.
    [Fact]
    public void WithTheTimeServerDownTheSavedStreakIsKept()
    {
        LastLoginYesterday(4);
        // Port 0 lets the OS pick a free port; stopping the listener leaves a local port that
        // nothing answers on.
        System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Boot(serverTimeUrl: "http://127.0.0.1:" + port + "/plugin/servertime.php");
        // Gives the failed request three seconds to complete before the streak is checked.
        Run(3f);
        Assert.Equal(string.Empty, ServerTime.m_pIns.DateString);
        Assert.Equal(4, Data.m_nCurrentDay);
        Assert.True(Data.m_bIsGot);
        Assert.False(Get<EveryDayUIController>().m_RedNotice.activeSelf);
    }
}
