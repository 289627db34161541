/*
 * Exercises debug overlays in a running level. Add builds each overlay's object inactive with an
 * Animator, registers the component with the scene, and fills its fields from the named scene
 * objects before activating it, so its start-up code sees them set. Right and middle clicks at the
 * screen centre toggle the resolution readout and run the overlap probe, whose private result
 * Found reads by reflection. The tween overlay is driven through its GUI buttons and watched
 * through its static toggle callback.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DebugOverlayTests : GameTest
{
    // Puts a debug overlay into the scene as the example's `add` does.
    static T Add<T>() where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.AddComponent<Animator>();
        T c = go.AddComponent<T>();
        Scenes.Components.Add(c);
        Inspector.Fill(c, Scenes.Named);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Integer halves of the screen size; at 480x800 this gives (240, 400, 0).
    /// </summary>
    static Vector3 Centre { get { return new Vector3(Screen.width / 2, Screen.height / 2, 0); } }

    // The colliders TestOverlap found around its centre on the last middle click.
    static Collider[] Found(TestOverlap overlap)
    {
        return (Collider[])typeof(TestOverlap).GetField("targetObj", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(overlap);
    }

    [Fact]
    public void FpsResolutionPositionAndOverlapOverlaysShowWhatTheyMeasure()
    {
        Boot();
        PlayLevel(1);
        Add<ShowFPS>();
        ScreenResolutionTool resolution = Add<ScreenResolutionTool>();
        TestPosition position = Add<TestPosition>();
        TestOverlap overlap = Add<TestOverlap>();
        RunUntil(() => EnemyManager.m_pInstance.m_EnemyAlive.Count > 0, 10f);
        Run(1f);
        string fps = EngineHost.Drawn.Single(s => s.StartsWith("FPS"));
        Assert.StartsWith("FPS : 20.00", fps);
        // The FPS line also carries the current wave number, taken from LevelManager.
        Assert.Contains("波数 ： " + LevelManager.m_pInstance.m_nCurrentWave, fps);
        Assert.DoesNotContain(EngineHost.Drawn, s => s.Contains("屏幕分辨率"));

        // The right button (1) shows the resolution text and data tool and sets the position
        // overlay's scale. The middle button (2) below hides them again and runs the overlap
        // probe.
        EngineHost.MouseButtonDown(1, Centre);
        Run(0.05f);
        Assert.Contains("屏幕分辨率是 :480X800", EngineHost.Drawn);
        Assert.True(resolution.m_DataTool.activeSelf);
        Assert.Equal(new Vector3(400, 400, 1), position.transform.localScale);

        EngineHost.MouseButtonDown(2, Centre);
        Run(0.05f);
        Assert.DoesNotContain(EngineHost.Drawn, s => s.Contains("屏幕分辨率"));
        Assert.False(resolution.m_DataTool.activeSelf);
        Assert.Equal(new[] { "ItemDoubleHP", "ItemSlownDown" }, Found(overlap).Select(c => c.name).OrderBy(n => n));
        // Moved to z 8.5, the probe centre has no collider in range, so the next middle click
        // finds none.
        overlap.centerPos.transform.position = new Vector3(0f, 0f, 8.5f);
        EngineHost.MouseButtonDown(2, Centre);
        Run(0.05f);
        Assert.Empty(Found(overlap));
    }

    [Fact]
    public void TweenTestButtonsPlayTheTweenAtOnceAndRecoverIt()
    {
        Boot();
        TestPlayTween tween = Add<TestPlayTween>();
        bool? toggled = null;
        // The lambda records the direction the overlay reports when it toggles.
        TestPlayTween.delegate_Toggle = forward => toggled = forward;
        try
        {
            Run(0.05f);
            Assert.Contains("click me", EngineHost.Drawn);
            EngineHost.ClickGui("click me");
            Run(0.05f);
            // A click on "click me" plays the tween at once (duration 0); "Recover" sets it back
            // to 0.5 s and shows the main window again.
            Assert.Equal(0f, tween.m_TweenPos.duration);
            Assert.True(toggled);

            EngineHost.ClickGui("Recover");
            Run(0.05f);
            Assert.Equal(0.5f, tween.m_TweenPos.duration);
            Assert.True(tween.m_MainWindow.activeSelf);
        }
        finally
        {
            // The callback is static, so it is cleared even when an assert fails, keeping it out
            // of later tests.
            TestPlayTween.delegate_Toggle = null;
        }
    }
}
