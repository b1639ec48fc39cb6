// Stand-in for Unity's audio, animation, rendering and physics parts that the game's scripts
// call. Audio, animation, materials, lines and wheels only hold data; physics is plain boxes
// moved and checked by StandIn.Host. Not Unity's code.
using StandIn;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animation : Component
    {
        string playing;
        public bool IsPlaying(string name) => playing == name;
        public void Play(string animation) => playing = animation;
        public void Stop() => playing = null;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class LineRenderer : Component
    {
        public int positionCount { get; private set; }
        public void SetVertexCount(int count) => positionCount = count;
    }

    public class WheelCollider : Component
    {
        public float motorTorque, brakeTorque, rpm;
    }

    /// <summary>Moves its object by velocity every frame.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
    }

    /// <summary>Plain: a box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) => gameObject = other;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest box that the ray enters within maxDistance, never the one it starts in.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            float best = float.MaxValue;
            foreach (var box in Host.Colliders())
            {
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float o = Axis(origin, axis), dir = Axis(d, axis), lo = Axis(box.min, axis), hi = Axis(box.max, axis);
                    inside &= o >= lo && o <= hi;
                    if (dir == 0) { if (o < lo || o > hi) exit = -1; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (inside || enter > exit || enter > maxDistance || enter >= best) continue;
                best = enter;
                hitInfo = new RaycastHit { distance = enter, collider = box };
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }
}
