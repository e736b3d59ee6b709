// Stand-in for the Unity engine: vectors, input and time, with only the members and operators the
// scripts use. Input is what the host holds for the frame; axes answer -1, 0 or 1, unsmoothed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct LayerMask
    {
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
        static readonly Dictionary<string, (string[] negative, string[] positive)> axes = new Dictionary<string, (string[], string[])>();

        /// <summary>Declares an axis by its keys, as the project's input settings do in Unity.</summary>
        public static void DeclareAxis(string name, string[] negative, string[] positive) => axes[name] = (negative, positive);

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLowerInvariant());

        public static bool GetKeyDown(string name) => held.Contains(name) && !heldBefore.Contains(name);

        public static float GetAxis(string axisName)
        {
            // An axis that was never declared throws KeyNotFoundException in this stub, where
            // Unity throws ArgumentException.
            var (negative, positive) = axes[axisName];
            return (positive.Any(GetKey) ? 1 : 0) - (negative.Any(GetKey) ? 1 : 0);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// This stub gives a fixed 0.02 s times timeScale, one step per Frame, while Unity measures
        /// each frame's real length.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
        /// <summary>Scaled seconds since the host started.</summary>
        public static float time => (float)Engine.time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
