// Replacement for the river's Spline component: a curve through its child transforms, in order,
// with the members that CanoeDodgingController calls.
using UnityEngine;

public class Spline : MonoBehaviour
{
    SplineCurve curve;
    SplineCurve Curve { get { return curve ?? (curve = new SplineCurve(transform)); } }

    public Vector3 GetPositionOnSpline(float param) { return Curve.Position(param); }
    public Quaternion GetOrientationOnSpline(float param) { return Curve.Orientation(param); }
    public float ConvertNormalizedParameterToDistance(float param) { return Mathf.Clamp01(param) * Curve.Length; }
    public float ConvertDistanceToNormalizedParameter(float distance) { return Curve.PercentAt(distance); }
}
