// Stands in for the Unity engine: Object, GameObject, Component and Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public enum Space { World = 0, Self = 1 }

    public class Object
    {
        static int s_NextId;
        int m_InstanceId = ++s_NextId;
        string m_Name = "";
        internal bool engDestroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public int GetInstanceID() { return m_InstanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.engDestroyed;
            bool bNull = b is null || b.engDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.engDestroyed; }

        internal Object CloneRaw()
        {
            Object o = (Object)MemberwiseClone();
            o.m_InstanceId = ++s_NextId;
            return o;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            // The root of the object's hierarchy is marked, so a child keeps its whole tree alive;
            // Unity applies this only to root objects and warns when given a child.
            GameObject go = target as GameObject;
            if (go is null && target is Component) go = ((Component)target).gameObject;
            if (go is null) return;
            Transform t = go.transform;
            while (!(t.engParent is null)) t = t.engParent;
            t.gameObject.engDontDestroy = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> engComponents = new List<Component>();
        internal bool engActiveSelf = true;
        internal bool engActiveApplied;      // activeInHierarchy as the callbacks last saw it
        internal bool engDontDestroy;
        internal bool engInScene;            // false for a placeholder asset that is not in the scene
        readonly Transform m_Transform;

        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.engGameObject = this;
            engComponents.Add(m_Transform);
            if (register) Engine.Register(this);
        }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return engActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (engDestroyed || !engActiveSelf) return false;
                Transform p = m_Transform.engParent;
                return p is null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (engDestroyed) return;
            engActiveSelf = value;
            Engine.RefreshActive(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in engComponents)
                if (c is T t && !c.engDestroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in engComponents)
                if (type.IsInstanceOfType(c) && !c.engDestroyed) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in engComponents)
                for (System.Type t = c.GetType(); t != null && !c.engDestroyed; t = t.BaseType)
                    if (t.Name == type) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Engine.Attach(this, c);
            return c;
        }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options, false); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options, false); }

        public void BroadcastMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, true); }
        public void BroadcastMessage(string methodName, object parameter) { Engine.SendMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver, true); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options, true); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Engine.SendMessage(this, methodName, parameter, true, options, true); }

        // Active objects only; "a/b/c" matches by parent names, a leading '/' from a root.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.s_Objects)
            {
                if (go.engDestroyed || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && !(t is null) && t.gameObject.name == parts[i]) { t = t.engParent; i--; }
                if (i < 0 && (!rooted || t is null)) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject engGameObject;

        public GameObject gameObject { get { return engGameObject; } }
        public Transform transform { get { return engGameObject is null ? null : engGameObject.transform; } }

        public override string name
        {
            get { return engGameObject is null ? base.name : engGameObject.name; }
            set { if (engGameObject is null) base.name = value; else engGameObject.name = value; }
        }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

        public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { gameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, parameter, options); }

        // Called on a fresh MemberwiseClone made by Instantiate, to copy engine-owned state.
        internal virtual void EngineCloned() { }
    }

    // World position is the parent's position plus the local position scaled by the parent's
    // lossy scale; rotation is tracked but does not move children.
    public class Transform : Component
    {
        internal Transform engParent;
        internal readonly List<Transform> engChildren = new List<Transform>();
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return engParent is null ? m_LocalPosition : engParent.position + Vector3.Scale(engParent.lossyScale, m_LocalPosition); }
            set { m_LocalPosition = engParent is null ? value : Divide(value - engParent.position, engParent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return engParent is null ? m_LocalRotation : engParent.rotation * m_LocalRotation; }
            set { m_LocalRotation = engParent is null ? value : Quaternion.Inverse(engParent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return engParent is null ? m_LocalScale : Vector3.Scale(engParent.lossyScale, m_LocalScale); }
        }

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return engParent; }
            set
            {
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                if (!(engParent is null)) engParent.engChildren.Remove(this);
                engParent = value;
                if (!(value is null)) value.engChildren.Add(this);
                position = pos;
                rotation = rot;
                m_LocalScale = value is null ? scale : Divide(scale, value.lossyScale);
                Engine.RefreshActive(gameObject);
            }
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
