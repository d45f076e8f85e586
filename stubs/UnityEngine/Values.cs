// Stand-in for the Unity engine: written from its callers, with only the members they use.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in the x–z play plane, y being height.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 back = new Vector3(0, 0, -1);

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return this * (1 / magnitude); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.#}, {y:0.#}, {z:0.#})");
        }
    }

    /// <summary>
    /// A rotation, carried from prefab to copy; nothing here turns.
    /// </summary>
    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    /// <summary>
    /// The engine's random numbers; InitState seeds them.
    /// </summary>
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    /// <summary>
    /// The game clock, advanced by Engine.RunFrame.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Yielded by a coroutine to resume once the game clock has advanced this far.
    /// </summary>
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// An inspector heading; no editor reads it here.
    /// </summary>
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// An inspector tooltip; no editor reads it here.
    /// </summary>
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
