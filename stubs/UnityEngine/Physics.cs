// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Bodies of mass 1 fall under
// gravity and take forces; overlapping boxes get trigger or collision messages; a body in a solid
// box that has no body is pushed out, so the runner can stand on the ground.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum ForceMode { Acceleration }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float angularVelocity;
        public float drag;
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal float torque, angle;
        [NonSerialized] internal bool grounded;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f; else force += f;
        }

        public void AddTorque(float t, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) angularVelocity += t; else torque += t;
        }
    }

    /// <summary>The 3D body only spins here.</summary>
    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The mode is ignored and the torque is added in world axes at once, without the turn
            // into the body's local axes that Unity's relative torque applies.
            angularVelocity += torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Rect Box() => new Rect(transform.position.x, transform.position.y, 0, 0);

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D b = t.GetComponent<Rigidbody2D>();
                if (b != null) return b;
            }
            return null;
        }
    }

    /// <summary>Its world box is the position plus offset, of the given size.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal override Rect Box()
        {
            Vector3 p = transform.position;
            return new Rect(p.x + offset.x - size.x / 2, p.y + offset.y - size.y / 2, size.x, size.y);
        }
    }

    public class Collider : Component { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>Makes its object's solid boxes one-way: bodies land on them from above only.</summary>
    public class PlatformEffector2D : Behaviour
    {
        /// <summary>
        /// surfaceArc is never read, so the one-way rule in PushOut holds whatever its value, while
        /// Unity's effector sets its solid side by this arc.
        /// </summary>
        public float surfaceArc = 180;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider2D> ActiveColliders() =>
            Engine.Components<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D b in Engine.Components<Rigidbody2D>())
            {
                if (!b.gameObject.activeInHierarchy) continue;
                b.velocity += new Vector2(b.force.x * dt, (b.force.y + gravity * b.gravityScale) * dt);
                b.velocity = b.velocity * (1f / (1f + b.drag * dt));
                b.angularVelocity += b.torque * dt;
                b.force = Vector2.zero; b.torque = 0; b.grounded = false;
                b.transform.position += (Vector3)(b.velocity * dt);
                // Spin changes only this internal angle, whereas Unity's body would also turn its
                // transform.
                b.angle += b.angularVelocity * dt;
            }

            List<Collider2D> all = ActiveColliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<Action>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], c = all[j];
                    Rigidbody2D ba = a.Body(), bc = c.Body();
                    if ((ba == null && bc == null) || Related(a.transform, c.transform)) continue;
                    Rect p = a.Box(), q = c.Box();
                    float ox = Math.Min(p.x + p.width, q.x + q.width) - Math.Max(p.x, q.x);
                    float oy = Math.Min(p.y + p.height, q.y + q.height) - Math.Max(p.y, q.y);
                    if (ox <= 0 || oy <= 0) continue;
                    now.Add((a, c));
                    bool trigger = a.isTrigger || c.isTrigger;
                    // Only a body meeting a solid collider that has no body is pushed out; two
                    // overlapping solid bodies pass through each other and only get collision
                    // messages, where Unity would separate them.
                    if (!trigger && ba == null) PushOut(bc, c, p, ox, oy, a);
                    else if (!trigger && bc == null) PushOut(ba, a, q, ox, oy, c);
                    string phase = contacts.Contains((a, c)) ? "Stay" : "Enter";
                    messages.Add(() => Tell(a, c, trigger, phase));
                }
            foreach ((Collider2D a, Collider2D c) in contacts)
                if (!now.Contains((a, c))) messages.Add(() => Tell(a, c, a.isTrigger || c.isTrigger, "Exit"));
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (Action m in messages) m();
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        /// <summary>Moves the body out of the solid box along the shallower axis and stops it on that axis.</summary>
        static void PushOut(Rigidbody2D body, Collider2D mine, Rect solid, float ox, float oy, Collider2D solidCollider)
        {
            Rect box = mine.Box();
            bool oneWay = solidCollider.GetComponent<PlatformEffector2D>() != null;
            if (oneWay && (body.velocity.y > 0 || solid.y + solid.height - box.y > 0.25f)) return;
            if (oy <= ox || oneWay)
            {
                bool up = box.y + box.height / 2 >= solid.y + solid.height / 2;
                body.transform.position += new Vector3(0, up ? oy : -oy);
                if (up ? body.velocity.y < 0 : body.velocity.y > 0) body.velocity = new Vector2(body.velocity.x, 0);
                if (up) body.grounded = true;
            }
            else
            {
                bool right = box.x + box.width / 2 >= solid.x + solid.width / 2;
                body.transform.position += new Vector3(right ? ox : -ox, 0);
                if (right ? body.velocity.x < 0 : body.velocity.x > 0) body.velocity = new Vector2(0, body.velocity.y);
            }
        }

        static void Tell(Collider2D a, Collider2D c, bool trigger, string phase)
        {
            if (!a || !c) return;
            if (trigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", c);
                if (c) Engine.Send(c.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = c.gameObject });
                if (c) Engine.Send(c.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }
}
