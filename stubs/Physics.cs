// Stand-in for Unity's physics: axis-aligned boxes (rotation ignored), rigidbody velocity,
// OnCollision*/OnTrigger* messages and Physics.Raycast with a layer mask. Not PhysX.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
        }

        static Rigidbody Body(Collider c)
        {
            for (var t = c.transform; t; t = t.parent)
                if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
            return null;
        }

        /// <summary>One physics step: moves the bodies, then sends enter/stay/exit messages for the boxes that overlap.</summary>
        internal static void Step()
        {
            foreach (var r in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (!r.isKinematic) r.transform.position += r.velocity * Time.deltaTime;
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // Two triggers never meet here, and boxes with no Rigidbody still meet; Unity
                    // reports trigger pairs when one has a Rigidbody and needs a Rigidbody for any
                    // contact.
                    if (a.isTrigger && b.isTrigger || Body(a) != null && Body(a) == Body(b)) continue;
                    if (Enumerable.Range(0, 3).All(k => a.Min[k] < b.Max[k] && b.Min[k] < a.Max[k])) now.Add((a, b));
                }
            foreach (var p in now) Tell(p.Item1, p.Item2, touching.Contains(p) ? "Stay" : "Enter");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Tell(p.Item1, p.Item2, "Exit");
            touching = now;
        }

        static void Tell(BoxCollider a, BoxCollider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // Triggers get no Stay message here; Unity sends OnTriggerStay on each physics step
            // while they overlap.
            if (trigger && phase == "Stay") return;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (self && self.gameObject.activeInHierarchy)
                    foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Engine.Send(m, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision { collider = other });
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (var box in Boxes().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 lo = box.Min, hi = box.Max;
                float near = 0, far = maxDistance;
                if (Enumerable.Range(0, 3).All(k => lo[k] <= origin[k] && origin[k] <= hi[k])) continue;
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    if (direction[k] == 0)
                    {
                        if (origin[k] < lo[k] || origin[k] > hi[k]) near = far + 1;
                        continue;
                    }
                    float t1 = (lo[k] - origin[k]) / direction[k], t2 = (hi[k] - origin[k]) / direction[k];
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near <= far && near < hit.distance) hit = new RaycastHit { distance = near, collider = box };
            }
            if (hit.collider) return true;
            hit = new RaycastHit();
            return false;
        }
    }
}
