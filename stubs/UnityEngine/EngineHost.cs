// Stands in for the Unity engine's host side: what the player program does around the scripts
// (scene builders, frame steps, input), for the example and the tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        // When true, Debug.Log/LogWarning/LogError print to the console.
        public static bool Verbose;

        // Texts of GUI.Label/GUI.Button and names of GUI.DrawTexture textures of the last frame.
        public static readonly List<string> Drawn = new List<string>();

        // Exceptions the scripts threw (each logged, the frame going on), until the host clears them.
        public static readonly List<Exception> Errors = new List<Exception>();

        // Application.LoadLevel(name) keeps only DontDestroyOnLoad objects and runs build.
        public static void RegisterScene(string name, Action build) { Engine.s_Scenes[name] = build; }

        // One frame of dt real seconds: Start, 2D triggers, the queued input, Update, due Invokes, coroutines and
        // animation events (scaled time), LateUpdate, OnGUI, then queued destroys.
        public static void Frame(float dt) { Engine.Frame(dt); }

        public static void Run(float seconds, float dt = 0.05f)
        {
            for (double t = 0; t < seconds - 1e-6; t += dt) Frame(dt);
        }

        // For tests: every object goes, with OnDisable/OnDestroy; schedules, time, input, Drawn, Errors,
        // the last URL and the quit flag are cleared. Scene builders and PlayerPrefs stay.
        public static void Reset() { Engine.Reset(); }

        public static void MouseDown(Vector3 screenPos)
        {
            Input.s_Moved |= Input.s_Held[0] && screenPos != Input.mousePosition;
            if (!Input.s_Held[0]) Input.s_Down[0] = true;
            Input.s_Held[0] = true;
            Input.mousePosition = screenPos;
        }

        public static void MouseUp()
        {
            if (!Input.s_Held[0]) return;
            Input.s_Held[0] = false;
            Input.s_Up[0] = true;
        }

        // Buttons 1 and 2: pressed for the next frame only.
        public static void MouseButtonDown(int button, Vector3 screenPos)
        {
            Input.s_Down[button] = Input.s_Held[button] = true;
            Input.mousePosition = screenPos;
        }

        // The host's input (a button's press) handled inside the next frame, after the pending Starts.
        public static void QueueInput(Action input) { Engine.QueueInput(input); }

        // The app sent to the background (true) or back: OnApplicationFocus and OnApplicationPause.
        public static void Background(bool away) { Engine.Background(away); }

        public static void KeyDown(KeyCode key) { Input.s_KeysDown.Add(key); }

        // GUI.Button with this text returns true during the next frame.
        public static void ClickGui(string text) { Engine.s_GuiClicks.Add(text); }
    }
}
