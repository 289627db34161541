// Stands in for the Unity engine's core: the scene's objects, the script lifecycle, SendMessage,
// Invoke and coroutines, Instantiate/Destroy, scene loading and the frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly HashSet<string> s_GuiClicks = new HashSet<string>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<Scheduled> s_Scheduled = new List<Scheduled>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<Action> s_HostInput = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        static double s_Time, s_RealTime;
        static int s_Seq;

        class Scheduled
        {
            public float due;
            public int seq;
            public MonoBehaviour owner;
            public string method;   // an Invoke
            public Action action;   // or an engine action
        }

        #region Registry and lifecycle

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
            go.engInScene = true;
            RefreshActive(go);
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.engGameObject = go;
            go.engComponents.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb is null) return;
            s_Behaviours.Add(mb);
            if (go.engActiveApplied) Activate(mb);
        }

        // Runs Awake/OnEnable or OnDisable for an object (and its children) whose active state changed.
        internal static void RefreshActive(GameObject go)
        {
            if (go is null || go.engDestroyed) return;
            bool now = go.engInScene && go.activeInHierarchy;
            if (now == go.engActiveApplied) return;
            go.engActiveApplied = now;
            foreach (Component c in go.engComponents.ToArray())
            {
                if (go.engActiveApplied != now) return;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is null || mb.engDestroyed) continue;
                if (now) Activate(mb); else Deactivate(mb);
            }
            foreach (Transform child in go.transform.engChildren.ToArray()) RefreshActive(child.gameObject);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.engAwoken)
            {
                mb.engAwoken = true;
                Call(mb, "Awake");
            }
            if (mb.engEnabled && !mb.engRunning && !mb.engDestroyed && mb.gameObject.engActiveApplied)
            {
                mb.engRunning = true;
                Call(mb, "OnEnable");
                if (!mb.engStarted) s_PendingStart.Add(mb);
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            StopCoroutines(mb);
            if (!mb.engRunning) return;
            mb.engRunning = false;
            Call(mb, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.engDestroyed || !mb.engAwoken || mb.gameObject is null || !mb.gameObject.engActiveApplied) return;
            if (mb.engEnabled && !mb.engRunning)
            {
                mb.engRunning = true;
                Call(mb, "OnEnable");
                if (!mb.engStarted) s_PendingStart.Add(mb);
            }
            else if (!mb.engEnabled && mb.engRunning)
            {
                mb.engRunning = false;
                Call(mb, "OnDisable");
            }
        }

        #endregion

        #region Calling script methods by name

        // The most derived declaration of the name (any visibility), taking no or one argument.
        static MethodInfo[] FindMethods(Type type, string name)
        {
            MethodInfo[] found;
            if (s_Methods.TryGetValue((type, name), out found)) return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] list = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
                if (list.Length > 0) { found = list; break; }
            }
            s_Methods[(type, name)] = found;
            return found;
        }

        static bool TryCall(MonoBehaviour mb, string name, object arg, bool hasArg, out object result)
        {
            result = null;
            MethodInfo[] methods = FindMethods(mb.GetType(), name);
            if (methods.Length == 0) return false;
            MethodInfo m = null;
            if (hasArg)
                m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                    ?? methods.FirstOrDefault(x => x.GetParameters().Length == 1);
            m = m ?? methods.FirstOrDefault(x => x.GetParameters().Length == 0) ?? methods[0];
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new object[] { ConvertArg(arg, ps[0].ParameterType) };
                result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return true;
        }

        // As Unity does with a script that throws: the exception is logged and the caller goes on.
        static void LogException(Exception e)
        {
            EngineHost.Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }

        static object ConvertArg(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            if (type.IsEnum) return arg is string ? Enum.Parse(type, (string)arg) : Enum.ToObject(type, arg);
            if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            return arg;
        }

        // Calls a lifecycle method if the script has it; an IEnumerator result runs as a coroutine.
        static void Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            object r;
            if (TryCall(mb, name, arg, hasArg, out r) && r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
        }

        internal static object CallMethod(MonoBehaviour mb, string name, bool runCoroutine)
        {
            object r;
            if (!TryCall(mb, name, null, false, out r))
            {
                Debug.LogError("Trying to call method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            if (runCoroutine && r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
            return r;
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options, bool broadcast)
        {
            // Unity sends no message to an inactive game object, but this stub checks only for
            // destruction, so inactive objects, and inactive children when broadcasting, still
            // receive it.
            if (go.engDestroyed) return;
            bool received = false;
            foreach (GameObject target in broadcast ? Subtree(go) : new List<GameObject> { go })
            {
                foreach (Component c in target.engComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    object r;
                    if (mb is null || mb.engDestroyed || !TryCall(mb, name, arg, hasArg, out r)) continue;
                    received = true;
                    if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.engChildren) list.Add(t.gameObject);
            return list;
        }

        #endregion

        #region Invoke and coroutines

        internal static void Schedule(float delay, MonoBehaviour owner, string method, Action action)
        {
            s_Scheduled.Add(new Scheduled { due = Time.time + delay, seq = ++s_Seq, owner = owner, method = method, action = action });
        }

        internal static void Invoke(MonoBehaviour mb, string name, float delay) { Schedule(delay, mb, name, null); }

        static void RunScheduled()
        {
            float now = Time.time;
            foreach (Scheduled s in s_Scheduled.Where(x => x.due <= now).OrderBy(x => x.due).ThenBy(x => x.seq).ToList())
            {
                s_Scheduled.Remove(s);
                if (s.action != null) s.action();
                else if (!s.owner.engDestroyed) CallMethod(s.owner, s.method, true);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (mb.gameObject is null || !mb.gameObject.engActiveApplied)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { engOwner = mb, engLastStepFrame = Time.frameCount };
            co.engStack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_Coroutines)
                if (co.engOwner == (object)mb) co.engFinished = true;
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested first.
        static void Step(Coroutine co)
        {
            try
            {
                while (!co.engFinished)
                {
                    IEnumerator top = co.engStack.Peek();
                    bool more = top.MoveNext();
                    if (co.engFinished) return;
                    if (!more)
                    {
                        co.engStack.Pop();
                        if (co.engStack.Count == 0) co.engFinished = true;
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator) { co.engStack.Push((IEnumerator)y); continue; }
                    co.engWait = y;
                    if (y is WaitForSeconds) co.engWaitUntil = Time.time + ((WaitForSeconds)y).engSeconds;
                    return;
                }
            }
            catch (Exception e)
            {
                co.engFinished = true;
                LogException(e);
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.engWait;
            if (w is WaitForSeconds) return Time.time >= co.engWaitUntil;
            if (w is Coroutine) return ((Coroutine)w).engFinished;
            if (w is WWW) return ((WWW)w).isDone;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.engFinished) continue;
                if (co.engOwner.engDestroyed) { co.engFinished = true; continue; }
                if (co.engLastStepFrame == Time.frameCount || !Ready(co)) continue;
                co.engLastStepFrame = Time.frameCount;
                Step(co);
            }
            s_Coroutines.RemoveAll(c => c.engFinished);
        }

        #endregion

        #region Instantiate and Destroy

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original is null || original.engDestroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src is null && original is Component) src = (original as Component).gameObject;
            if (src is null)
            {
                Object copy = original.CloneRaw();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> clones = new List<GameObject>();
            GameObject root = CloneTree(src, null, map, clones);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = position ?? src.transform.position;
            root.transform.localRotation = rotation ?? src.transform.rotation;

            foreach (GameObject go in clones)
                foreach (Component c in go.engComponents)
                    if (!(c is Transform)) Remap(c, map);

            foreach (GameObject go in clones)
            {
                s_Objects.Add(go);
                go.engInScene = true;
                foreach (Component c in go.engComponents)
                    if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
            }
            RefreshActive(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> clones)
        {
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.engActiveSelf = src.engActiveSelf;
            map[src] = go;
            clones.Add(go);

            Transform st = src.transform, nt = go.transform;
            map[st] = nt;
            nt.localPosition = st.localPosition;
            nt.localRotation = st.localRotation;
            nt.localScale = st.localScale;
            if (!(parent is null))
            {
                nt.engParent = parent;
                parent.engChildren.Add(nt);
            }

            foreach (Component c in src.engComponents)
            {
                if (c is Transform || c.engDestroyed) continue;
                Component n = (Component)c.CloneRaw();
                n.engGameObject = go;
                n.EngineCloned();
                go.engComponents.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.engChildren) CloneTree(child.gameObject, nt, map, clones);
            return go;
        }

        // Points the clone's fields (and its arrays and lists of objects) at the clone's own parts.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    Object n;
                    if (v is Object)
                    {
                        if (map.TryGetValue((Object)v, out n)) f.SetValue(c, n);
                    }
                    else if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
                    {
                        Array copy = (Array)((Array)v).Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object && map.TryGetValue((Object)copy.GetValue(i), out n)) copy.SetValue(n, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)
                             && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType(), v);
                        for (int i = 0; i < copy.Count; i++)
                            if (copy[i] is Object && map.TryGetValue((Object)copy[i], out n)) copy[i] = n;
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.engDestroyed) return;
            if (delay > 0f) Schedule(delay, null, null, () => s_DestroyQueue.Add(obj));
            else s_DestroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            // A Transform is skipped silently here; Unity also refuses to destroy one, but it logs
            // an error telling the caller to destroy the game object instead.
            if (obj.engDestroyed || obj is Transform) return;
            GameObject go = obj as GameObject;
            if (go is null)
            {
                MonoBehaviour mb = obj as MonoBehaviour;
                if (!(mb is null))
                {
                    if (mb.engRunning) { mb.engRunning = false; Call(mb, "OnDisable"); }
                    if (mb.engAwoken) Call(mb, "OnDestroy");
                }
                Component c = obj as Component;
                if (!(c is null) && !(c.gameObject is null)) c.gameObject.engComponents.Remove(c);
                obj.engDestroyed = true;
                return;
            }

            List<GameObject> tree = Subtree(go);
            foreach (GameObject g in tree)
                foreach (Component c in g.engComponents.ToArray())
                    if (c is MonoBehaviour && ((MonoBehaviour)c).engRunning)
                    {
                        ((MonoBehaviour)c).engRunning = false;
                        Call((MonoBehaviour)c, "OnDisable");
                    }
            foreach (GameObject g in tree)
                foreach (Component c in g.engComponents.ToArray())
                    if (c is MonoBehaviour && ((MonoBehaviour)c).engAwoken && !c.engDestroyed) Call((MonoBehaviour)c, "OnDestroy");
            Transform p = go.transform.engParent;
            if (!(p is null)) p.engChildren.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                g.engDestroyed = true;
                g.engActiveApplied = false;
                foreach (Component c in g.engComponents) c.engDestroyed = true;
            }
        }

        static void RunDestroyQueue()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Compact();
        }

        static void Compact()
        {
            s_Objects.RemoveAll(o => o.engDestroyed);
            s_Behaviours.RemoveAll(b => b.engDestroyed);
        }

        #endregion

        #region Scenes and frames

        internal static void LoadLevel(string name)
        {
            Action build;
            if (!s_Scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // The switch happens inside this call: old roots get OnDisable and OnDestroy, and the
            // new scene is built at once. Unity finishes a level load only after the current
            // frame, so here code that runs after LoadLevel already sees the new scene's objects.
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.engDestroyed && go.transform.engParent is null && !go.engDontDestroy) DestroyNow(go);
            Compact();
            Application.loadedLevelName = name;
            build();
        }

        internal static void Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            s_Time += Time.deltaTime;
            s_RealTime += dt;
            Time.time = (float)s_Time;
            Time.realtimeSinceStartup = (float)s_RealTime;
            Input.BeginFrame();

            while (s_PendingStart.Count > 0)
            {
                MonoBehaviour[] batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                    if (!mb.engStarted && mb.engRunning && !mb.engDestroyed)
                    {
                        mb.engStarted = true;
                        Call(mb, "Start");
                    }
            }
            // As in Unity, the physics step and its trigger messages come after the pending Starts, before input and Update.
            Physics.CheckTriggers2D();
            foreach (Action input in s_HostInput.ToArray())
            {
                try { input(); }
                catch (Exception e) { LogException(e); }
            }
            s_HostInput.Clear();

            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.engStarted && mb.engRunning && !mb.engDestroyed) Call(mb, "Update");
            RunScheduled();
            RunCoroutines();
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.engStarted && mb.engRunning && !mb.engDestroyed) Call(mb, "LateUpdate");

            EngineHost.Drawn.Clear();
            // OnGUI runs once per frame here, while Unity calls it several times per frame: at
            // least for the layout and repaint events, plus once per input event.
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.engRunning && !mb.engDestroyed) Call(mb, "OnGUI");

            RunDestroyQueue();
            Input.EndFrame();
            s_GuiClicks.Clear();
        }

        internal static void QueueInput(Action input) { s_HostInput.Add(input); }

        // The app sent to the background and back: focus goes before pause, and returns after it.
        internal static void Background(bool away)
        {
            foreach (string name in away ? new[] { "OnApplicationFocus", "OnApplicationPause" } : new[] { "OnApplicationPause", "OnApplicationFocus" })
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                    if (mb.engRunning && !mb.engDestroyed) Call(mb, name, name == "OnApplicationPause" ? away : !away, true);
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.engDestroyed && go.transform.engParent is null) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_Scheduled.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_HostInput.Clear();
            s_GuiClicks.Clear();
            EngineHost.Errors.Clear();
            Physics.ResetTriggers2D();
            s_Time = s_RealTime = 0;
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            EngineHost.Drawn.Clear();
            Application.lastURL = null;
            Application.isQuit = false;
            Application.loadedLevelName = "";
        }

        #endregion
    }
}
