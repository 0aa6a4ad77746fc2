// Stand-in for Unity's 2D physics, written for this project and kept plain: a Dynamic body falls
// under gravity and moves by its velocity; its circle collider meets box and circle colliders of
// live objects, sending OnTriggerEnter2D on entering a trigger and OnCollisionEnter2D (to both
// objects) on touching a solid one, whose motion into it stops. An active AreaEffector2D pushes
// each Dynamic body whose centre lies inside its object's polygon along the effector's up.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D type = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();

        public RigidbodyType2D bodyType
        {
            get { return type; }
            set { type = value; if (value != RigidbodyType2D.Dynamic) { velocity = Vector2.zero; angularVelocity = 0; } }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (type != RigidbodyType2D.Dynamic) return;
            // The velocity changes at once, by force over mass for Impulse and scaled by
            // Time.deltaTime for Force. Unity instead keeps the force and applies it in its next
            // fixed physics step.
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
    }

    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public class PolygonCollider2D : Collider2D
    {
        readonly List<Vector2[]> paths = new List<Vector2[]> { new Vector2[0] };
        public Vector2[] GetPath(int index) { return paths[index]; }
        public void SetPath(int index, Vector2[] points)
        {
            while (paths.Count <= index) paths.Add(new Vector2[0]);
            paths[index] = (Vector2[])points.Clone();
        }
    }

    public class AreaEffector2D : Behaviour { public float forceMagnitude; }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        internal static void Step(float dt)
        {
            List<GameObject> live = Host.AllObjects().ToList();
            // Polygon colliders are left out of contacts, so nothing ever collides with them here,
            // unlike Unity, where they block and trigger like other shapes. Here they only give an
            // area effector its region.
            List<Collider2D> colliders = live.SelectMany(g => g.GetComponents<Collider2D>())
                .Where(c => c.enabled && !(c is PolygonCollider2D)).ToList();
            List<AreaEffector2D> winds = live.Select(g => g.GetComponent<AreaEffector2D>()).Where(e => e != null && e.isActiveAndEnabled).ToList();
            foreach (GameObject go in live)
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                CircleCollider2D ball = go.GetComponent<CircleCollider2D>();
                // Only Dynamic bodies move: a Kinematic body stays put here, while Unity moves it
                // by its velocity without gravity.
                if (body == null || body.bodyType != RigidbodyType2D.Dynamic || dt <= 0) continue;
                body.velocity += gravity * body.gravityScale * dt;
                foreach (AreaEffector2D wind in winds)
                    if (Inside(wind.transform.InverseTransformPoint(go.transform.position), wind.GetComponent<PolygonCollider2D>().GetPath(0)))
                        body.AddForce(wind.transform.TransformDirection(Vector3.up) * wind.forceMagnitude);
                Vector2 move = body.velocity * dt;
                float radius = ball != null ? ball.radius * Mathf.Max(Mathf.Abs(go.transform.lossyScale.x), Mathf.Abs(go.transform.lossyScale.y)) : 0;
                int steps = Mathf.Max(1, Mathf.CeilToInt(move.magnitude / Mathf.Max(0.05f, radius * 0.5f)));
                for (int i = 0; i < steps && go.activeInHierarchy && body.bodyType == RigidbodyType2D.Dynamic; i++)
                {
                    go.transform.position = (Vector2)go.transform.position + body.velocity * (dt / steps);
                    go.transform.Rotate(new Vector3(0, 0, body.angularVelocity * dt / steps));
                    if (ball != null) Contacts(body, ball, radius, colliders);
                }
            }
        }

        static void Contacts(Rigidbody2D body, CircleCollider2D ball, float radius, List<Collider2D> colliders)
        {
            Vector2 c = ball.Center;
            foreach (Collider2D other in colliders)
            {
                if (other.gameObject == body.gameObject || other.destroyed || !other.isActiveAndEnabled) continue;
                Vector2 normal;
                float depth;
                bool hit = Overlap(c, radius, other, out normal, out depth);
                // Leaving a collider only drops it from the set, so no OnTriggerExit2D or
                // OnCollisionExit2D is ever sent, unlike Unity.
                if (!hit) { body.touching.Remove(other); continue; }
                if (other.isTrigger)
                {
                    if (body.touching.Add(other)) Host.SendToObject(body.gameObject, "OnTriggerEnter2D", other);
                    if (!body.gameObject.activeInHierarchy) return;
                    c = ball.Center;
                    continue;
                }
                body.transform.position = (Vector2)body.transform.position + normal * depth;
                c = ball.Center;
                float into = Vector2.Dot(body.velocity, normal);
                // Only the part of the velocity going into the surface is removed, with no
                // friction or bounce, while Unity's default contact applies friction.
                if (into < 0) body.velocity -= normal * into;
                if (body.touching.Add(other))
                {
                    Host.SendToObject(body.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other });
                    Host.SendToObject(other.gameObject, "OnCollisionEnter2D", new Collision2D { collider = ball });
                    if (!body.gameObject.activeInHierarchy) return;
                }
            }
        }

        static bool Inside(Vector2 p, Vector2[] path)
        {
            bool inside = false;
            for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
                if ((path[i].y > p.y) != (path[j].y > p.y) && p.x < (path[j].x - path[i].x) * (p.y - path[i].y) / (path[j].y - path[i].y) + path[i].x)
                    inside = !inside;
            return inside;
        }

        static bool Overlap(Vector2 c, float radius, Collider2D other, out Vector2 normal, out float depth)
        {
            normal = Vector2.up;
            depth = 0;
            Transform t = other.transform;
            Vector3 scale = t.lossyScale;
            if (other is CircleCollider2D circle)
            {
                float r = circle.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
                Vector2 d = c - circle.Center;
                float dist = d.magnitude;
                if (dist >= r + radius) return false;
                normal = dist > 0 ? d / dist : Vector2.up;
                depth = r + radius - dist;
                return true;
            }
            BoxCollider2D box = other as BoxCollider2D;
            if (box == null) return false;
            Quaternion rot = t.rotation;
            Vector2 local = Quaternion.Inverse(rot) * (Vector3)(c - box.Center);
            Vector2 half = new Vector2(Mathf.Abs(box.size.x * scale.x) / 2f, Mathf.Abs(box.size.y * scale.y) / 2f);
            Vector2 closest = new Vector2(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y));
            Vector2 diff = local - closest;
            float distance = diff.magnitude;
            if (distance >= radius) return false;
            Vector2 n;
            if (distance > 0) { n = diff / distance; depth = radius - distance; }
            else
            {
                float px = half.x - Mathf.Abs(local.x), py = half.y - Mathf.Abs(local.y);
                if (px < py) { n = new Vector2(Mathf.Sign(local.x), 0); depth = px + radius; }
                else { n = new Vector2(0, Mathf.Sign(local.y)); depth = py + radius; }
            }
            normal = rot * (Vector3)n;
            return true;
        }
    }
}
