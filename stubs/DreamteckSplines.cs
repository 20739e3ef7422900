// Replacement for the Dreamteck Splines package: a SplineComputer through its child transforms,
// on the same curve maths as Spline, with the members that CanoeDodgingController calls.
using UnityEngine;

namespace Dreamteck.Splines
{
    public class SplineSample
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class SplineComputer : MonoBehaviour
    {
        SplineCurve curve;
        SplineCurve Curve { get { return curve ?? (curve = new SplineCurve(transform)); } }

        public double CalculateLength(double from = 0.0, double to = 1.0)
        {
            return (Mathf.Clamp01((float)to) - Mathf.Clamp01((float)from)) * Curve.Length;
        }

        /// <summary>The percent reached by going distance along the curve from start, kept within 0 to 1.</summary>
        public double Travel(double start, float distance)
        {
            return Curve.PercentAt((float)CalculateLength(0, start) + distance);
        }

        public void Evaluate(double percent, SplineSample result)
        {
            result.position = Curve.Position((float)percent);
            result.rotation = Curve.Orientation((float)percent);
        }
    }
}
