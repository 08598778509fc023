// Stand-in for the Unity engine: Vector3, Quaternion, Mathf and Color.
using System;

namespace UnityEngine;

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static bool operator ==(Vector3 a, Vector3 b) {
        Vector3 d = a - b;
        return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
    }

    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
        Vector3 d = target - current;
        float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        if (length <= maxDistanceDelta || length == 0)
            return target;
        float k = maxDistanceDelta / length;
        return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
    }
}

// Euler angles in Unity's order: about Z, then X, then Y.
public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
        double half = angle * Math.PI / 360;
        float s = (float)(Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
        return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
    }

    public static Quaternion Euler(float x, float y, float z) {
        Quaternion yx = Multiply(AngleAxis(y, new Vector3(0, 1, 0)), AngleAxis(x, new Vector3(1, 0, 0)));
        return Multiply(yx, AngleAxis(z, Vector3.forward));
    }

    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
        t = Mathf.Clamp(t, 0, 1);
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        float sign = dot < 0 ? -1 : 1;
        dot *= sign;
        float wa = 1 - t, wb = t;
        if (dot < 0.9995f) {
            double theta = Math.Acos(dot), sin = Math.Sin(theta);
            wa = (float)(Math.Sin((1 - t) * theta) / sin);
            wb = (float)(Math.Sin(t * theta) / sin);
        }
        wb *= sign;
        return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
    }

    // In 0..360, decomposed in the order Euler builds them.
    public Vector3 eulerAngles {
        get {
            float m02 = 2 * (x * z + w * y), m12 = 2 * (y * z - w * x), m22 = 1 - 2 * (x * x + y * y);
            float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
            return new Vector3(Degrees(Math.Asin(Mathf.Clamp(-m12, -1, 1))), Degrees(Math.Atan2(m02, m22)), Degrees(Math.Atan2(m10, m11)));
        }
    }

    static float Degrees(double radians) {
        float degrees = (float)(radians * 180 / Math.PI) % 360;
        return degrees < 0 ? degrees + 360 : degrees;
    }

    static Quaternion Multiply(Quaternion a, Quaternion b) {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }
}

public static class Mathf {
    public const float Rad2Deg = (float)(180 / Math.PI);

    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

    public static float Abs(float f) => Math.Abs(f);

    public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
}

public struct Color {
    public float r, g, b, a;

    public static Color green => new Color { g = 1, a = 1 };
    public static Color red => new Color { r = 1, a = 1 };
    public static Color black => new Color { a = 1 };

    /// <summary>
    /// Colours compare exactly here, unlike Unity, whose == on Color allows a tiny difference.
    /// </summary>
    public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;

    public static bool operator !=(Color x, Color y) => !(x == y);
}
