// Stands in for the Unity engine: the orthographic camera, colliders, raycasts and 2D triggers.
using System.Collections.Generic;

namespace UnityEngine
{
    // Orthographic: screen pixels map to world x/y around the camera's position.
    public class Camera : Behaviour
    {
        public float orthographicSize = 4f;

        public static Camera main
        {
            get
            {
                // Takes the first enabled camera on an active object, whatever its tag; Unity's
                // main is the first enabled camera tagged MainCamera.
                foreach (GameObject go in Engine.s_Objects)
                {
                    if (go.engDestroyed || !go.activeInHierarchy) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (!(cam is null) && cam.enabled) return cam;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        float UnitsPerPixel { get { return orthographicSize / (Screen.height / 2f); } }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z), Vector3.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal bool engLive { get { return enabled && !engDestroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public static class Physics
    {
        static HashSet<long> s_Overlaps = new HashSet<long>();

        // The nearest (smallest z) live box collider whose x/y extent (size x lossy scale around its
        // position) holds the ray's x/y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // The ray's direction is not used, and the hit carries only its collider; Unity casts
            // along the direction and also fills in the hit point and distance.
            hitInfo = new RaycastHit();
            BoxCollider best = null;
            float bestZ = 0f;
            foreach (GameObject go in Engine.s_Objects)
            {
                if (go.engDestroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.engComponents)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box is null || !box.engLive) continue;
                    Vector3 s = box.transform.lossyScale;
                    Vector3 mid = box.transform.position;
                    if (Mathf.Abs(ray.origin.x - mid.x) > Mathf.Abs(box.size.x * s.x) / 2f) continue;
                    if (Mathf.Abs(ray.origin.y - mid.y) > Mathf.Abs(box.size.y * s.y) / 2f) continue;
                    if (best is null || mid.z < bestZ) { best = box; bestZ = mid.z; }
                }
            }
            if (best is null) return false;
            hitInfo.collider = best;
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            // A collider counts when its transform position lies within the radius, whatever its
            // size; Unity tests the collider's shape against the sphere.
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.s_Objects)
                foreach (Component c in go.engComponents)
                    if (c is Collider && ((Collider)c).engLive && Vector3.Distance(c.transform.position, position) <= radius) list.Add((Collider)c);
            return list.ToArray();
        }

        // Each pair of live 2D boxes that starts to overlap gets OnTriggerEnter2D on both objects.
        internal static void CheckTriggers2D()
        {
            // Any two enabled boxes on different objects trigger, and only entering is reported;
            // Unity needs a trigger collider and a Rigidbody2D, and also sends stay and exit
            // messages.
            List<BoxCollider2D> live = new List<BoxCollider2D>();
            foreach (GameObject go in Engine.s_Objects)
            {
                if (go.engDestroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.engComponents)
                    if (c is BoxCollider2D && ((BoxCollider2D)c).enabled) live.Add((BoxCollider2D)c);
            }
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    BoxCollider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    long key = ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
                    now.Add(key);
                    if (!s_Overlaps.Contains(key)) entered.Add(new Collider2D[] { a, b });
                }
            s_Overlaps = now;
            foreach (Collider2D[] pair in entered)
            {
                if (pair[0].engDestroyed || pair[1].engDestroyed) continue;
                pair[0].gameObject.SendMessage("OnTriggerEnter2D", pair[1], SendMessageOptions.DontRequireReceiver);
                if (pair[0].engDestroyed || pair[1].engDestroyed) continue;
                pair[1].gameObject.SendMessage("OnTriggerEnter2D", pair[0], SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void ResetTriggers2D() { s_Overlaps.Clear(); }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 ca = a.transform.position, cb = b.transform.position;
            Vector2 h1 = Half(a), h2 = Half(b);
            return Mathf.Abs(ca.x - cb.x) < h1.x + h2.x && Mathf.Abs(ca.y - cb.y) < h1.y + h2.y;
        }

        static Vector2 Half(BoxCollider2D box)
        {
            Vector3 s = box.transform.lossyScale;
            return new Vector2(Mathf.Abs(box.size.x * s.x) / 2f, Mathf.Abs(box.size.y * s.y) / 2f);
        }
    }
}
