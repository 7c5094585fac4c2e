/*
 * Evaluates Bézier curves from endpoints p0 and p1 and control points cp0 and cp1. It gives a
 * point on a cubic curve, a point on a quadratic curve, and the tangent of a cubic curve. At t = 0
 * the result is p0, and at t = 1 it is p1.
 */
using UnityEngine;

public static class Curve
{
    public static Vector3 CalculateBezier(Vector3 p0, Vector3 p1, Vector3 cp0, Vector3 cp1, float t)
    {
        float u = 1f - t;
        return (((((u * u) * u) * p0) + (((3f * u) * u) * t) * cp0) + ((3f * u) * (t * t)) * cp1) + ((t * t) * t) * p1;
    }

    public static Vector3 CalculateBezier(Vector3 p0, Vector3 p1, Vector3 cp0, float t)
    {
        float u = 1f - t;
        return ((((u * u) * p0) + (((2f * u) * t) * cp0)) + (t * t) * p1);
    }

    public static Vector3 CalculateBezierDerivative(Vector3 p0, Vector3 p1, Vector3 cp0, Vector3 cp1, float t)
    {
        float u = 1f - t;
        // For a straight line with cp0 and cp1 at its thirds, every term gives p1 − p0.
        return (((((3f * u) * u) * (cp0 - p0)) + (6f * (u * t)) * (cp1 - cp0)) + (3f * (t * t)) * (p1 - cp1));
    }
}
