// Stands in for the Unity engine: Behaviour, MonoBehaviour and the coroutine yield types.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool engEnabled = true;

        public bool enabled
        {
            get { return engEnabled; }
            set
            {
                if (engEnabled == value) return;
                engEnabled = value;
                // Any other Behaviour, such as this stub's Animator, only stores the flag, so its
                // scheduled events still fire while it is disabled; in Unity a disabled Animator
                // stops playing.
                if (this is MonoBehaviour) Engine.EnabledChanged((MonoBehaviour)this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool engAwoken, engRunning, engStarted;

        internal override void EngineCloned() { engAwoken = engRunning = engStarted = false; }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Engine.CallMethod(this, methodName, false) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float engSeconds;

        public WaitForSeconds(float seconds) { engSeconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour engOwner;
        internal readonly System.Collections.Generic.Stack<IEnumerator> engStack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object engWait;
        internal float engWaitUntil;
        internal bool engFinished;
        internal int engLastStepFrame;

        internal Coroutine() { }
    }
}
