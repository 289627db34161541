// Stands in for the Unity engine: Animator (parameters and host-registered animation events),
// audio, textures, shaders, LineRenderer and the immediate-mode GUI.
using System.Collections.Generic;

namespace UnityEngine
{
    // Clips are art: only parameters and speed are kept. The host registers, per Animator, which
    // message a parameter turning on sends after how many scaled seconds (the clip's event). A
    // parameter that changes again cuts its clip short: the events still to come are not sent, and
    // turning it on again starts the clip over.
    public class Animator : Behaviour
    {
        class AnimEvent { public string parameter, method, argument; public float delay; }

        Dictionary<string, object> m_Params = new Dictionary<string, object>();
        Dictionary<string, int> m_Plays = new Dictionary<string, int>();
        List<AnimEvent> m_Events = new List<AnimEvent>();

        public float speed { get; set; } = 1f;

        internal override void EngineCloned()
        {
            m_Params = new Dictionary<string, object>(m_Params);
            m_Plays = new Dictionary<string, int>();
            m_Events = new List<AnimEvent>(m_Events);
        }

        public void AddEvent(string parameter, float delay, string method, string argument)
        {
            m_Events.Add(new AnimEvent { parameter = parameter, delay = delay, method = method, argument = argument });
        }

        public bool GetBool(string name) { object v; return m_Params.TryGetValue(name, out v) && v is bool && (bool)v; }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            m_Params[name] = value;
            if (value != was) Play(name, value);
        }

        public int GetInteger(string name) { object v; return m_Params.TryGetValue(name, out v) && v is int ? (int)v : 0; }

        public void SetInteger(string name, int value)
        {
            int was = GetInteger(name);
            m_Params[name] = value;
            if (value != was) Play(name, value != 0);
        }

        public void SetTrigger(string name)
        {
            m_Params[name] = true;
            Play(name, true);
        }

        // Ends the parameter's clip; if on, starts it again with its events.
        void Play(string parameter, bool on)
        {
            int play;
            m_Plays.TryGetValue(parameter, out play);
            m_Plays[parameter] = ++play;
            if (!on) return;
            foreach (AnimEvent e in m_Events)
            {
                if (e.parameter != parameter) continue;
                AnimEvent ev = e;
                Engine.Schedule(ev.delay, null, null, () =>
                {
                    if (m_Plays[parameter] == play && !engDestroyed && gameObject.activeInHierarchy)
                        gameObject.SendMessage(ev.method, ev.argument, SendMessageOptions.DontRequireReceiver);
                });
            }
        }
    }

    public class AudioClip : Object { }

    // Keeps its clip and settings and whether Play or Stop came last; a one-shot leaves no trace and
    // nothing is heard.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Texture : Object { }

    public class Shader : Object { }

    public class LineRenderer : Component { }

    public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    // Labels, button texts and texture names drawn go to EngineHost.Drawn; a button is pressed when
    // the host clicked its text for this frame.
    public class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();

        public static bool Button(Rect position, string text)
        {
            EngineHost.Drawn.Add(text);
            return Engine.s_GuiClicks.Contains(text);
        }

        public static void Label(Rect position, string text) { EngineHost.Drawn.Add(text); }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            if (!(image is null)) EngineHost.Drawn.Add(image.name);
        }
    }
}
