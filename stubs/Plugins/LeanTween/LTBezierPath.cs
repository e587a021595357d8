// Stand-in for LeanTween: a Bezier path, its points in groups of 4 (start, control 1, control 2, end).
using System;
using UnityEngine;

public class LTBezierPath
{
    public Vector3[] pts;

    public LTBezierPath(Vector3[] pts)
    {
        if (pts == null || pts.Length < 4 || pts.Length % 4 != 0)
        {
            throw new ArgumentException("A Bezier path needs its points in groups of 4 (start, control 1, control 2, end).");
        }
        this.pts = pts;
    }

    // The point at ratio t of the whole path; each curve of the path takes an equal share of t.
    internal Vector3 Point(float t)
    {
        int curves = pts.Length / 4;
        // Here t is split evenly per curve, unlike LeanTween, which splits it by curve length.
        float along = t * curves;
        int curve = Mathf.Clamp(Mathf.FloorToInt(along), 0, curves - 1);
        float u = along - curve;
        float v = 1f - u;
        int i = curve * 4;
        return pts[i] * (v * v * v) + pts[i + 1] * (3f * v * v * u) + pts[i + 2] * (3f * v * u * u) + pts[i + 3] * (u * u * u);
    }
}
