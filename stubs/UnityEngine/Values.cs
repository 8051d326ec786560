// Stands in for the Unity engine: the value types, maths and clock that the scripts use.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
}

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

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 left => new Vector3(-1f, 0f, 0f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);
    public static Vector3 down => new Vector3(0f, -1f, 0f);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public static class Mathf
{
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    public static int FloorToInt(float f) => (int)Math.Floor(f);
}

public static class Random
{
    private static readonly System.Random random = new System.Random();

    // Any float from min to max, both included.
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    /// <summary>
    /// Set only by Engine.Step, deltaTime to the step given and time by adding it; Unity's
    /// deltaTime follows the real time between frames.
    /// </summary>
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}
