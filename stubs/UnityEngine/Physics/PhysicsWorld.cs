// Stand-in for Unity's physics step (Unity is not on this machine): after FixedUpdate it moves the
// rigidbodies, then finds the overlapping pairs of live colliders and sends OnTrigger* / OnCollision*
// (and their 2D forms) to both objects when a pair starts, keeps and stops overlapping; a pair also
// stops when one side is destroyed, disabled or deactivated. Unity's rules: a trigger message needs a
// trigger and a Rigidbody or CharacterController on one side; a collision message needs no trigger
// and a non-kinematic Rigidbody or a CharacterController on one side; one body's colliders never pair,
// nor do colliders on two layers set apart by Physics.IgnoreLayerCollision (the project's layer settings).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class PhysicsWorld
    {
        class Pair { public Component A, B; public bool Trigger, Is2D; }
        static bool s_Registered;
        static Dictionary<(int, int), Pair> s_Pairs = new Dictionary<(int, int), Pair>();

        public static void Register()
        {
            if (s_Registered) return;
            s_Registered = true;
            PlayerLoop.AfterFixedUpdate += Step;
            PlayerLoop.OnReset += () => s_Pairs.Clear();
        }

        /// <summary>The enabled colliders of the active scene objects.</summary>
        public static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
                if (go.IsLive) foreach (Component c in go.m_Components) if (c is Collider col && col.enabled && !col.m_Destroyed) list.Add(col);
            return list;
        }

        static void Step()
        {
            float dt = Time.deltaTime;
            List<GameObject> live = PlayerLoop.AllSceneObjects().Where(g => g.IsLive).ToList();
            foreach (GameObject go in live)
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Destroyed || !go.IsLive) continue;
                    if (c is Rigidbody rb) rb.Step(dt);
                    else if (c is Rigidbody2D rb2) rb2.Step(dt);
                }
            var now = new Dictionary<(int, int), Pair>();
            var cols = new List<Collider>();
            var cols2 = new List<Collider2D>();
            foreach (GameObject go in live)
                if (go.IsLive)
                    foreach (Component c in go.m_Components)
                        if (c is Collider col && col.Live) cols.Add(col);
                        else if (c is Collider2D col2 && col2.Live) cols2.Add(col2);
            Find3D(cols, now);
            Find2D(cols2, now);
            Dictionary<(int, int), Pair> old = s_Pairs;
            s_Pairs = now;
            foreach (var kv in old) if (!now.ContainsKey(kv.Key)) Send(kv.Value, "Exit");
            foreach (var kv in now) Send(kv.Value, old.ContainsKey(kv.Key) ? "Stay" : "Enter");
        }

        static (int, int) Key(Component a, Component b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        static void Find3D(List<Collider> cols, Dictionary<(int, int), Pair> now)
        {
            int n = cols.Count;
            var shapes = new Shape[n]; var bounds = new Bounds[n]; var bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++) { shapes[i] = cols[i].WorldShape(); bounds[i] = shapes[i].Bounds; bodies[i] = cols[i].attachedRigidbody; }
            int[] order = Enumerable.Range(0, n).OrderBy(i => bounds[i].min.x).ToArray();
            for (int oi = 0; oi < n; oi++)
                for (int oj = oi + 1; oj < n && bounds[order[oj]].min.x <= bounds[order[oi]].max.x; oj++)
                {
                    int i = order[oi], j = order[oj];
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra != null && ReferenceEquals(ra, rb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool ok = trigger ? ra != null || rb != null || a is CharacterController || b is CharacterController
                        : ra != null && !ra.isKinematic || rb != null && !rb.isKinematic || a is CharacterController || b is CharacterController;
                    if (!ok || Physics.Ignores(a.gameObject.layer, b.gameObject.layer) || !bounds[i].Intersects(bounds[j]) || !Shape.Overlap(shapes[i], shapes[j])) continue;
                    now[Key(a, b)] = new Pair { A = a, B = b, Trigger = trigger };
                }
        }

        static void Find2D(List<Collider2D> cols, Dictionary<(int, int), Pair> now)
        {
            int n = cols.Count;
            var bounds = cols.Select(c => c.WorldBounds()).ToArray();
            var bodies = cols.Select(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (ra != null && ReferenceEquals(ra, rb)) continue;
                    if (ra == null && rb == null || !Collider2D.Overlap(bounds[i], bounds[j])) continue;
                    now[Key(a, b)] = new Pair { A = a, B = b, Is2D = true };
                }
        }

        static void Send(Pair p, string phase)
        {
            string message = (p.Trigger ? "OnTrigger" : "OnCollision") + phase + (p.Is2D ? "2D" : "");
            Deliver(p.A, p.B, message, p);
            Deliver(p.B, p.A, message, p);
        }

        /// <summary>Sends the message to the object of self's collider and to its rigidbody's object.</summary>
        static void Deliver(Component self, Component other, string message, Pair p)
        {
            GameObject go = self.gameObject;
            Component body = p.Is2D ? (Component)((Collider2D)self).attachedRigidbody : ((Collider)self).attachedRigidbody;
            object arg = other;
            if (!p.Trigger) arg = CollisionFor(other, p.Is2D);
            if (go != null && go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            GameObject bodyGo = body != null ? body.gameObject : null;
            if (bodyGo != null && bodyGo != go && bodyGo.activeInHierarchy) bodyGo.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>What self's object receives: the other collider.</summary>
        static object CollisionFor(Component other, bool is2D)
        {
            return is2D ? (object)new Collision2D((Collider2D)other) : new Collision((Collider)other);
        }
    }
}
