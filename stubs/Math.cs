// Stand-in for UnityEngine's value types and math (not Unity itself): Vector2, Vector3, Color, Rect, Mathf, Random, Time.
using System;
using System.Globalization;

namespace UnityEngine;

[Serializable]
public struct Vector2 {
    public float x;
    public float y;

    public Vector2(float x, float y) {
        this.x = x;
        this.y = y;
    }

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
}

[Serializable]
public struct Vector3 {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z = 0) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

[Serializable]
public struct Color {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1) {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color(1, 1, 1);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);
}

public struct Rect {
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height) {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}

public static class Mathf {
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0, 1);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static float InverseLerp(float a, float b, float value) => a != b ? Clamp01((value - a) / (b - a)) : 0;
}

public static class Random {
    private static System.Random s_Random = new System.Random();

    public static void InitState(int seed) => s_Random = new System.Random(seed);

    /// <summary>min included, max excluded.</summary>
    public static int Range(int min, int max) => min < max ? s_Random.Next(min, max) : min;

    /// <summary>
    /// Unity's float Range can return max itself; this one never does, since NextDouble stays below
    /// 1.
    /// </summary>
    public static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);
}

/// <summary>Game time: Player.FrameTime a frame.</summary>
public static class Time {
    public static float time { get; internal set; }
    /// <summary>
    /// In Unity deltaTime measures each real frame; this stub always gives the fixed 1/30 second,
    /// so time advances exactly by frame count.
    /// </summary>
    public static float deltaTime => Host.Player.FrameTime;
}
