// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Matrix4x4, Rect, Mathf, Random):
// the members that the game's scripts call, with Unity's plain meaning. Not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Any length above zero is normalized here; Unity returns zero for vectors shorter than
        /// about 1e-5.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Holds no components, so every rotation in this stub is the same empty value; Unity's
        /// identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>Plain: only translation and scale, as GUI.matrix uses it.</summary>
    public struct Matrix4x4
    {
        internal Vector3 translation, scale;

        public static Matrix4x4 identity => new Matrix4x4 { scale = Vector3.one };

        /// <summary>
        /// The rotation is dropped, unlike Unity's TRS, which builds it into the matrix.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { translation = pos, scale = s };

        /// <summary>Maps a screen point back into the layout that this matrix scales.</summary>
        internal Vector2 Unmap(Vector2 p) => new Vector2((p.x - translation.x) / scale.x, (p.y - translation.y) / scale.y);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F0}, {1:F0}, {2:F0}, {3:F0})", x, y, width, height);
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
        public static float Round(float f) => (float)Math.Round(f);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            if (delta > 180) delta -= 360;
            return a + delta * Clamp01(t);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>Integers: min inclusive, max exclusive.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
