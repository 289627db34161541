/*
 * Starts the game for a test as the example does: the time server stand-in on a loopback port, the
 * example's scene builders, a fresh profile file, then Logo -> Main. Tests run one at a time, since
 * the engine stand-in is one static world. A test fails when a script threw during it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ChartboostSDK;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static HttpListener s_TimeServer;
    static int s_Port;
    static readonly CultureInfo s_Culture = CultureInfo.CurrentCulture;   // a test may change it
    readonly string m_PrefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");

    protected static string ServerTimeUrl { get { return "http://127.0.0.1:" + s_Port + "/plugin/servertime.php"; } }

    protected GameTest()
    {
        if (s_TimeServer == null)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            s_Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            s_TimeServer = TimeServer.Start(s_Port);
        }
        EngineHost.Reset();
        if (Chartboost.hostAdOnScreen != null)
            Chartboost.hostCloseAd();
        Environment.SetEnvironmentVariable("GAME_PREFS_FILE", m_PrefsFile);
        Scenes.Register(ServerTimeUrl, PAY_CHANNEL.PC_MM_WEAK);
    }

    public void Dispose()
    {
        Exception[] errors = EngineHost.Errors.ToArray();
        EngineHost.Reset();
        CultureInfo.CurrentCulture = s_Culture;
        File.Delete(m_PrefsFile);
        if (errors.Length > 0)
            throw new AggregateException("the game's scripts threw", errors);
    }

    // Logo, then Main once the logos have shown.
    protected void Boot(string serverTimeUrl = null, PAY_CHANNEL channel = PAY_CHANNEL.PC_MM_WEAK, LANGUAGE_TYPE language = LANGUAGE_TYPE.ENGLISH)
    {
        Scenes.Register(serverTimeUrl ?? ServerTimeUrl, channel, language);
        Application.LoadLevel("Logo");
        RunUntil(() => Application.loadedLevelName == "Main", 10f);
        Run(0.5f);
    }

    // A restart of the app: everything goes, the profile file stays.
    protected void Restart()
    {
        EngineHost.Reset();
        Boot();
    }

    protected static void Run(float seconds)
    {
        EngineHost.Run(seconds);
    }

    protected static void RunUntil(Func<bool> done, float maxSeconds)
    {
        for (float t = 0; !done(); t += 0.05f)
        {
            if (t > maxSeconds)
                throw new TimeoutException("not reached within " + maxSeconds + " s");
            EngineHost.Frame(0.05f);
        }
    }

    protected static T Get<T>() where T : Component
    {
        return Scenes.Get<T>();
    }

    protected static GameObject Named(string name)
    {
        return Scenes.Named[name];
    }

    protected static GameRunningData Data { get { return GameRunningData.m_pInstance; } }

    // Billing answers paid from now on: test code alone does this, with a channel of the real
    // catalogue whose Buy sends the pay manager the paid answer.
    protected static void MakePaid()
    {
        PGIAPManager.sharedInstance.payInfo = new PaidChannel { itemList = PGIAPManager.sharedInstance.payInfo.itemList };
    }

    class PaidChannel : PayBase
    {
        public override void Buy(PayItem kItem)
        {
            PGIAPManager.sharedInstance.SendMessage("CallBack_BillingResult", kItem.id + "|1");
        }
    }

    // A button pressed as the example's click does: inside the next frame, after the pending Starts.
    protected static void Click(Action press)
    {
        EngineHost.QueueInput(press);
        EngineHost.Frame(0.05f);
    }

    // A tap with the mouse at world x, y: pressed for one frame, released the next.
    protected static void Tap(Vector3 world)
    {
        EngineHost.MouseDown(Camera.main.WorldToScreenPoint(world));
        EngineHost.Frame(0.05f);
        EngineHost.MouseUp();
        EngineHost.Frame(0.05f);
    }

    // From Main: the day's reward claimed, story mode, the level chosen, its tips closed.
    protected void PlayLevel(int level)
    {
        if (!Data.m_bIsGot)
        {
            Get<EveryDayUIController>().OnClick_PlayGameToEveryDayLoginWin();
            Get<EveryDayUIController>().OnClick_GetLoginReward();
        }
        Get<MainGameUIController>().Open_StoryModeWindow();
        Get<MainGameUIController>().OnClick_SelectLevel(level);
        Run(0.1f);
        CloseTips();
    }

    // Closes every tip the level start shows, until time runs again.
    protected static void CloseTips()
    {
        for (int i = 0; i < 20 && Time.timeScale == 0f; i++)
        {
            for (int tip = 1; tip <= 20; tip++)
            {
                GameObject obj;
                if (Scenes.Named.TryGetValue("m_Tips_" + tip, out obj) && obj.activeInHierarchy)
                    Get<GameUIController>().OnClick_CloseTip(tip);
            }
            Run(0.05f);
        }
    }
}
