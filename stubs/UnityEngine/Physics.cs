// Stand-in for the game engine's physics and cameras, plain: box colliders and triggers (the hero,
// "theOne", or a body entering or leaving a trigger's box), a character controller that moves its
// transform and stands on the height it was placed at, rigid bodies moved by velocity, forces, torques,
// drag and gravity that land on the collider below them (else stay at the height they were placed at),
// come to rest on a face and sleep, hinges that hold a body to a point, ray tests against boxes, and a
// perspective camera. No real physics engine: bodies do not meet one another or walls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Vector3 moveDirection { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal readonly HashSet<Collider> inside = new HashSet<Collider>();

        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
        internal Vector3 Min { get { Vector3 c = transform.position + center, h = Vector3.Scale(size, transform.localScale) * 0.5f; return c - h; } }
        internal Vector3 Max { get { Vector3 c = transform.position + center, h = Vector3.Scale(size, transform.localScale) * 0.5f; return c + h; } }
        internal bool Contains(Vector3 p) { Vector3 a = Min, b = Max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            if (!Live) return false;
            float d;
            if (!Physics.HitBox(ray, Min, Max, out d) || d > maxDistance) return false;
            hit = new RaycastHit { collider = this, distance = d, point = ray.origin + ray.direction * d };
            return true;
        }
    }

    public class CharacterController : Collider
    {
        Vector3 placed;
        float groundY;
        public bool isGrounded { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            if (p != placed) groundY = p.y;
            p += motion;
            isGrounded = p.y <= groundY;
            if (isGrounded) p.y = groundY;
            transform.position = placed = p;
            // A body beside the path is met in the sideways pass of the move, so the hit's direction is the
            // move's level part (the fall is met by the ground below).
            Vector3 side = new Vector3(motion.x, 0, motion.z), dir = (side.sqrMagnitude > 0 ? side : motion).normalized;
            foreach (Collider c in Physics.Live().ToArray())
                if (c != this && !c.isTrigger && c.attachedRigidbody && c.Contains(p))
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = dir }, SendMessageOptions.DontRequireReceiver);
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
        public bool SimpleMove(Vector3 speed)
        {
            Move((speed + Physics.gravity) * Time.deltaTime);
            return isGrounded;
        }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1, drag = 0, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic, freezeRotation;
        internal bool sleeping, grounded;
        Vector3 left;      // where the last step left the body: elsewhere now means a script moved it
        float placedY;     // the height it was placed at, its floor when nothing is below it
        Collider on;       // what it stands on

        // Forces and torques act over one fixed step (the engine's default force mode): the change of
        // velocity is force * step / mass, of angular velocity torque * step / inertia (a box's).
        public void AddForce(Vector3 f) { velocity += f / mass * Time.fixedDeltaTime; sleeping = false; }
        public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }
        public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
        public void AddTorque(Vector3 t) { angularVelocity += t / (mass * Size.sqrMagnitude / 18) * Time.fixedDeltaTime; sleeping = false; }
        public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t)); }
        public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
        public bool IsSleeping() { return sleeping; }

        Vector3 Size { get { Collider own = GetComponent<Collider>(); return Vector3.Scale(own ? own.size : Vector3.one, transform.localScale); } }
        // Half the box's height as it is turned now: from its centre down to its lowest corner.
        float HalfHeight
        {
            get
            {
                Vector3 s = Size;
                return 0.5f * (MathF.Abs(transform.right.y) * s.x + MathF.Abs(transform.up.y) * s.y + MathF.Abs(transform.forward.y) * s.z);
            }
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            Vector3 p = transform.position;
            if (p != left) { sleeping = grounded = false; placedY = p.y; }
            // A velocity set on a sleeping body wakes it (asleep, it has none).
            if (sleeping && velocity == Vector3.zero) return;
            sleeping = false;
            HingeJoint hinge = GetComponent<HingeJoint>();
            if (hinge) { Turn(hinge, dt); return; }
            Collider below = Physics.Below(this, p.y - HalfHeight);
            if (useGravity && !grounded) velocity += Physics.gravity * dt;
            velocity *= MathF.Max(0, 1 - drag * dt);
            angularVelocity *= MathF.Max(0, 1 - angularDrag * dt);
            if (grounded) { velocity = new Vector3(velocity.x * 0.9f, MathF.Max(0, velocity.y), velocity.z * 0.9f); angularVelocity *= 0.9f; }
            p += velocity * dt;
            if (!freezeRotation && angularVelocity.sqrMagnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity.normalized) * transform.rotation;
            float floor = below ? below.Max.y + HalfHeight : placedY;
            // On the ground it stays on what it stands on (as it turns, its height over it changes).
            if (velocity.y <= 0 && (p.y <= floor || grounded && below == on))
            {
                p.y = floor;
                velocity.y = 0;
                if (!grounded && below)
                {
                    // Both the body and what it lands on hear of it, as in the engine.
                    gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = below.gameObject, collider = below }, SendMessageOptions.DontRequireReceiver);
                    below.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = gameObject, collider = GetComponent<Collider>() }, SendMessageOptions.DontRequireReceiver);
                }
                grounded = true;
                on = below;
            }
            else grounded = false;
            if (grounded && velocity.sqrMagnitude < 0.01f && angularVelocity.sqrMagnitude < 0.01f)
            {
                if (!freezeRotation) LieOnFace();
                if (below) p.y = below.Max.y + HalfHeight;
                Sleep();
            }
            transform.position = left = p;
        }

        // At rest a box lies on its face nearest the ground: its axis nearest to upwards is turned upright.
        void LieOnFace()
        {
            Vector3 up = transform.up;
            foreach (Vector3 a in new[] { transform.right, transform.forward, -transform.right, -transform.up, -transform.forward })
                if (a.y > up.y) up = a;
            float angle = MathF.Acos(Mathf.Clamp(Vector3.Dot(up, Vector3.up), -1, 1)) * Mathf.Rad2Deg;
            if (angle > 0.001f) transform.rotation = Quaternion.AngleAxis(angle, Vector3.Cross(up, Vector3.up)) * transform.rotation;
        }

        // On a hinge the body only turns about the hinge's axis through its anchor: a push becomes turning.
        void Turn(HingeJoint hinge, float dt)
        {
            Vector3 axis = transform.TransformDirection(hinge.axis).normalized, pivot = transform.TransformPoint(hinge.anchor);
            Vector3 r = transform.position - pivot;
            float w = Vector3.Dot(angularVelocity, axis) + (r.sqrMagnitude > 0 ? Vector3.Dot(Vector3.Cross(r, velocity), axis) / r.sqrMagnitude : 0);
            w *= MathF.Max(0, 1 - angularDrag * dt);
            velocity = Vector3.zero;
            angularVelocity = axis * w;
            Quaternion q = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, axis);
            transform.rotation = q * transform.rotation;
            transform.position = left = pivot + q * r;
            if (MathF.Abs(w) < 0.01f) Sleep();
        }
    }

    /// <summary>Holds its body to the world at `anchor` (in the body's own space), turning only about `axis`.</summary>
    public class HingeJoint : Component
    {
        public Vector3 anchor, axis = Vector3.right;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Live()
        {
            return Engine.Objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live);
        }

        // The highest collider under the body's middle whose top is not above the body's bottom (none of its
        // own, no trigger, no other body), or null.
        internal static Collider Below(Rigidbody body, float bottom)
        {
            Vector3 p = body.transform.position;
            Collider best = null;
            foreach (Collider c in Live())
            {
                if (c.isTrigger || c.attachedRigidbody || Within(c.transform, body.transform)) continue;
                Vector3 a = c.Min, b = c.Max;
                if (p.x < a.x || p.x > b.x || p.z < a.z || p.z > b.z || b.y > bottom + 0.01f) continue;
                if (!best || b.y > best.Max.y) best = c;
            }
            return best;
        }
        static bool Within(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        // Moves the bodies, then tells triggers of the hero and the bodies that entered or left them:
        // OnTriggerEnter / OnTriggerExit go to the trigger and to the one that came or went.
        internal static void Step(float dt)
        {
            var movers = new List<KeyValuePair<Collider, Vector3>>();
            foreach (Rigidbody b in Engine.Objects.SelectMany(o => o.components.OfType<Rigidbody>()).ToArray())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                Vector3 from = b.transform.position;
                b.Step(dt);
                Collider own = b.GetComponent<Collider>();
                if (own) movers.Add(new KeyValuePair<Collider, Vector3>(own, from));
            }
            GameObject hero = Engine.Objects.FirstOrDefault(o => o.name == "theOne" && o.activeInHierarchy);
            Collider heroCollider = hero ? hero.GetComponent<Collider>() : null;
            if (heroCollider) movers.Add(new KeyValuePair<Collider, Vector3>(heroCollider, hero.transform.position));
            foreach (Collider c in Engine.Objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.isTrigger).ToArray())
                foreach (var m in movers)
                {
                    Collider o = m.Key;
                    if (o.gameObject == c.gameObject) continue;
                    Vector3 to = o.transform.position, d = to - m.Value;
                    bool now = c.Live && o.Live && (c.Contains(to) || d.sqrMagnitude > 0 && HitBox(new Ray(m.Value, d), c.Min, c.Max, out float at) && at <= d.magnitude);
                    if (now == c.inside.Contains(o)) continue;
                    if (now) c.inside.Add(o); else c.inside.Remove(o);
                    string message = now ? "OnTriggerEnter" : "OnTriggerExit";
                    c.gameObject.SendMessage(message, o, SendMessageOptions.DontRequireReceiver);
                    o.gameObject.SendMessage(message, c, SendMessageOptions.DontRequireReceiver);
                }
        }

        internal static bool HitBox(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float t0 = 0, t1 = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] a = { min.x, min.y, min.z }, b = { max.x, max.y, max.z };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (MathF.Abs(d[i]) < 1e-9f) { if (o[i] < a[i] || o[i] > b[i]) return false; continue; }
                float near = (a[i] - o[i]) / d[i], far = (b[i] - o[i]) / d[i];
                if (near > far) { float t = near; near = far; far = t; }
                t0 = MathF.Max(t0, near); t1 = MathF.Min(t1, far);
                if (t0 > t1) return false;
            }
            distance = t0;
            return true;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            bool any = false;
            foreach (Collider c in Live().Where(c => !c.isTrigger))
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
            return any;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float depth;

        public static Camera main
        {
            get
            {
                return Engine.Objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }

        Vector3 Local(Vector3 screen)
        {
            float h = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
            return new Vector3((screen.x / Screen.width * 2 - 1) * h * aspect, (screen.y / Screen.height * 2 - 1) * h, 1);
        }
        public Ray ScreenPointToRay(Vector3 screen) { return new Ray(transform.position, transform.rotation * Local(screen)); }
        public Vector3 ScreenToWorldPoint(Vector3 screen) { return transform.position + transform.rotation * (Local(screen) * screen.z); }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float h = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
            return new Vector3((l.x / l.z / (h * aspect) + 1) * 0.5f * Screen.width, (l.y / l.z / h + 1) * 0.5f * Screen.height, l.z);
        }
    }
}
