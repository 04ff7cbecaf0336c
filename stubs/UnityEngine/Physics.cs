// Stand-in for the game engine's physics and cameras, plain: box colliders and triggers (the hero,
// "theOne", entering or leaving a trigger's box), a character controller that moves its transform and
// stands on the height it was placed at, rigid bodies moved by velocity, forces, torques, drag and
// gravity that fall onto what is below them and sleep at rest, ray tests against boxes (or against the
// object that the host's touch names), and a perspective camera. No real physics engine.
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
        public Vector3 relativeVelocity { get; internal set; }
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

        internal bool Named()
        {
            for (Transform t = Input.touchedObject ? Input.touchedObject.transform : null; t != null; t = t.parent)
                if (t == transform) return true;
            return false;
        }

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            if (!Live) return false;
            float d;
            if (Named()) d = Vector3.Distance(ray.origin, transform.position);
            else if (!Physics.HitBox(ray, Min, Max, out d) || d > maxDistance) return false;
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
            Vector3 dir = motion.normalized;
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
        internal float? floor;

        public void AddForce(Vector3 f) { velocity += f / mass * Time.fixedDeltaTime; sleeping = false; }
        public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }
        public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
        public void AddTorque(Vector3 t) { angularVelocity += t / mass * Time.fixedDeltaTime; sleeping = false; }
        public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t)); }
        public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }

        internal void Step(float dt)
        {
            if (isKinematic || sleeping) return;
            if (floor == null) floor = Physics.FloorBelow(this);
            if (useGravity && !grounded) velocity += Physics.gravity * dt;
            velocity *= MathF.Max(0, 1 - drag * dt);
            angularVelocity *= MathF.Max(0, 1 - angularDrag * dt);
            Vector3 p = transform.position + velocity * dt;
            if (grounded) { velocity = new Vector3(velocity.x * 0.9f, 0, velocity.z * 0.9f); angularVelocity *= 0.9f; }
            if (!freezeRotation && angularVelocity.sqrMagnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity.normalized) * transform.rotation;
            if (p.y <= floor.Value && velocity.y <= 0)
            {
                p.y = floor.Value;
                if (!grounded)
                {
                    grounded = true;
                    Collider below = Physics.Live().FirstOrDefault(c => c.gameObject != gameObject && !c.isTrigger && MathF.Abs(c.Max.y - floor.Value) < 0.01f);
                    gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = below ? below.gameObject : null, collider = below, relativeVelocity = velocity }, SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (p.y > floor.Value + 0.01f) grounded = false;
            transform.position = p;
            if (grounded && velocity.sqrMagnitude < 0.01f && angularVelocity.sqrMagnitude < 0.01f)
            {
                // At rest on the ground a box lies on its nearest face.
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(MathF.Round(e.x / 90) * 90, e.y, MathF.Round(e.z / 90) * 90);
                Sleep();
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Live()
        {
            return Engine.Objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live);
        }

        // The top of the highest collider under the body, or the height it was placed at.
        internal static float FloorBelow(Rigidbody body)
        {
            Vector3 p = body.transform.position;
            float best = p.y;
            bool found = false;
            foreach (Collider c in Live())
            {
                if (c.gameObject == body.gameObject || c.isTrigger || c.attachedRigidbody) continue;
                Vector3 a = c.Min, b = c.Max;
                if (p.x < a.x || p.x > b.x || p.z < a.z || p.z > b.z || b.y > p.y) continue;
                if (!found || b.y > best) { best = b.y; found = true; }
            }
            Collider own = body.GetComponent<Collider>();
            return found && own ? best + Vector3.Scale(own.size, body.transform.localScale).y * 0.5f : found ? best : p.y;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody b in Engine.Objects.SelectMany(o => o.components.OfType<Rigidbody>()).ToArray())
                if (!b.destroyed && b.gameObject.activeInHierarchy) b.Step(dt);
            GameObject hero = Engine.Objects.FirstOrDefault(o => o.name == "theOne" && o.activeInHierarchy);
            if (!hero) return;
            Collider heroCollider = hero.GetComponent<Collider>();
            foreach (Collider c in Engine.Objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.isTrigger).ToArray())
            {
                bool now = c.Live && c.Contains(hero.transform.position);
                bool was = c.inside.Contains(heroCollider);
                if (now == was) continue;
                if (now) c.inside.Add(heroCollider); else c.inside.Remove(heroCollider);
                c.gameObject.SendMessage(now ? "OnTriggerEnter" : "OnTriggerExit", heroCollider, SendMessageOptions.DontRequireReceiver);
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
            foreach (Collider c in Live().Where(c => !c.isTrigger).OrderBy(c => c.Named() ? 0 : 1))
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!any || h.distance < hit.distance || c.Named()))
                {
                    hit = h; any = true;
                    if (c.Named()) break;
                }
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
