// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Mathf, Color) and its physics
// queries: the stand-in's world is flat ground at y = 0, which Physics.Raycast hits.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Only an exact zero length gives zero here; Unity also returns zero for lengths below
        /// 1e-5.
        /// </summary>
        public Vector3 normalized => magnitude > 0f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Only the ground plane y = 0 is hit, and no colliders are tested, unlike Unity. A ray
            // parallel to the ground gives an infinite or NaN d and misses. hitInfo is filled in
            // even on a miss.
            float d = -ray.origin.y / ray.direction.y;
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, normal = Vector3.up, distance = d };
            return d >= 0f && d <= maxDistance;
        }
    }

    // A pinhole camera looking along its transform's forward.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth = 1280, pixelHeight = 720;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position), f = transform.forward;
            Vector3 right = Vector3.Cross(Vector3.up, f).normalized, up = Vector3.Cross(f, right);
            float h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Ray(transform.position, f + right * ((v.x * 2f - 1f) * h * pixelWidth / pixelHeight) + up * ((v.y * 2f - 1f) * h));
        }
    }
}
