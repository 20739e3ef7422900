// Replacement for the river's spline packages (the plain Spline component and Dreamteck Splines):
// the curve maths that both share. A Catmull-Rom curve through the nodes, in order, measured by
// length so that a normalized parameter runs from 0 to 1 by distance along the curve.
using System.Collections.Generic;
using UnityEngine;

internal class SplineCurve
{
    const int stepsPerSegment = 20;
    readonly List<Vector3> nodes;
    readonly List<float> lengths = new List<float> { 0 };

    public SplineCurve(Transform nodeParent)
    {
        nodes = new List<Vector3>();
        foreach (Transform node in nodeParent)
            nodes.Add(node.position);
        for (int i = 1; i <= Steps; i++)
            lengths.Add(lengths[i - 1] + Vector3.Distance(PointAt((i - 1) / (float)Steps), PointAt(i / (float)Steps)));
    }

    int Steps { get { return (nodes.Count - 1) * stepsPerSegment; } }
    public float Length { get { return lengths[Steps]; } }

    /// <summary>The point at u, where u runs from 0 to 1 evenly over the segments between nodes.</summary>
    Vector3 PointAt(float u)
    {
        float s = Mathf.Clamp01(u) * (nodes.Count - 1);
        int i = Mathf.Min((int)s, nodes.Count - 2);
        float t = s - i;
        Vector3 p0 = nodes[Mathf.Max(i - 1, 0)], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[Mathf.Min(i + 2, nodes.Count - 1)];
        return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
    }

    float SegmentParameter(float percent)
    {
        float distance = Mathf.Clamp01(percent) * Length;
        int i = lengths.BinarySearch(distance);
        if (i >= 0) return i / (float)Steps;
        i = Mathf.Min(~i, Steps);
        float span = lengths[i] - lengths[i - 1];
        return (i - 1 + (span > 0 ? (distance - lengths[i - 1]) / span : 0)) / Steps;
    }

    public Vector3 Position(float percent) { return PointAt(SegmentParameter(percent)); }

    public Vector3 Tangent(float percent)
    {
        float u = SegmentParameter(percent), du = 0.5f / Steps;
        return (PointAt(Mathf.Min(u + du, 1)) - PointAt(Mathf.Max(u - du, 0))).normalized;
    }

    /// <summary>Facing along the tangent with up kept up: a turn about y, then a tilt for the slope.</summary>
    public Quaternion Orientation(float percent)
    {
        Vector3 t = Tangent(percent);
        return Quaternion.Euler(-Mathf.Rad2Deg * (float)System.Math.Asin(t.y), Mathf.Rad2Deg * (float)System.Math.Atan2(t.x, t.z), 0);
    }

    public float PercentAt(float distance) { return Length > 0 ? Mathf.Clamp01(distance / Length) : 0; }
}
