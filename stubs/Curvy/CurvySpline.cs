// Stand-in for Curvy's FluffyUnderware.Curvy.CurvySpline: a Catmull-Rom spline through its child transforms.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    // Control points are the spline's direct children in order; positions are in the spline's local
    // space (as in Curvy, callers add spline.transform.position). TF 0..1 runs over all segments.
    public class CurvySpline : MonoBehaviour
    {
        /// <summary>
        /// This stub treats every child as a control point and always uses Catmull-Rom; Curvy uses
        /// only its control point components and lets each spline choose its interpolation.
        /// </summary>
        private const int Samples = 32;
        public bool Closed;
        private readonly List<Vector3> points = new List<Vector3>();
        private Vector3[] samplePos = new Vector3[0];
        private float[] sampleDist = new float[0];

        public bool IsInitialized
        {
            get { return Refresh() >= 2; }
        }

        public float Length
        {
            get
            {
                Refresh();
                return sampleDist.Length > 0 ? sampleDist[sampleDist.Length - 1] : 0f;
            }
        }

        private int SegmentCount
        {
            get { return points.Count < 2 ? 0 : (Closed ? points.Count : points.Count - 1); }
        }

        private int Refresh()
        {
            int n = transform.childCount;
            bool changed = n != points.Count;
            for (int i = 0; i < n && !changed; i++)
                changed = transform.InverseTransformPoint(transform.GetChild(i).position) != points[i];
            if (!changed)
                return n;
            points.Clear();
            for (int i = 0; i < n; i++)
                points.Add(transform.InverseTransformPoint(transform.GetChild(i).position));
            int count = SegmentCount * Samples + 1;
            samplePos = new Vector3[count];
            sampleDist = new float[count];
            for (int i = 0; i < count && SegmentCount > 0; i++)
            {
                samplePos[i] = Evaluate((float)i / (count - 1), false);
                sampleDist[i] = i == 0 ? 0f : sampleDist[i - 1] + Vector3.Distance(samplePos[i - 1], samplePos[i]);
            }
            return n;
        }

        private Vector3 Point(int i)
        {
            int n = points.Count;
            return Closed ? points[((i % n) + n) % n] : points[Math.Clamp(i, 0, n - 1)];
        }

        private Vector3 Evaluate(float tf, bool tangent)
        {
            int segs = SegmentCount;
            if (segs == 0)
                return points.Count == 1 && !tangent ? points[0] : (tangent ? Vector3.forward : Vector3.zero);
            float f = Mathf.Clamp01(tf) * segs;
            int s = Math.Min((int)f, segs - 1);
            float t = f - s;
            Vector3 p0 = Point(s - 1), p1 = Point(s), p2 = Point(s + 1), p3 = Point(s + 2);
            if (tangent)
            {
                Vector3 d = (p2 - p0) * 0.5f + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t + (3f * p1 - p0 - 3f * p2 + p3) * (1.5f * t * t);
                return d.sqrMagnitude > 1e-12f ? d.normalized : (p2 - p1).normalized;
            }
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
        }

        public Vector3 Interpolate(float tf)
        {
            Refresh();
            return Evaluate(tf, false);
        }

        /// <summary>
        /// Here the Fast variants just call the exact methods, while in Curvy they read cached
        /// approximations.
        /// </summary>
        public Vector3 InterpolateFast(float tf)
        {
            return Interpolate(tf);
        }

        public Vector3 GetTangent(float tf)
        {
            Refresh();
            return Evaluate(tf, true);
        }

        public Vector3 GetTangentFast(float tf)
        {
            return GetTangent(tf);
        }

        /// <summary>
        /// This stub always orients along the tangent with world up, while Curvy follows the
        /// spline's orientation setting.
        /// </summary>
        public Quaternion GetOrientationFast(float tf)
        {
            return Quaternion.LookRotation(GetTangent(tf), Vector3.up);
        }

        public float GetNearestPointTF(Vector3 localPosition)
        {
            Refresh();
            if (samplePos.Length < 2)
                return 0f;
            float best = float.MaxValue, bestTF = 0f;
            for (int i = 0; i < samplePos.Length - 1; i++)
            {
                Vector3 a = samplePos[i], ab = samplePos[i + 1] - a;
                float len2 = ab.sqrMagnitude;
                float u = len2 > 0f ? Mathf.Clamp01(Vector3.Dot(localPosition - a, ab) / len2) : 0f;
                float d = (a + ab * u - localPosition).sqrMagnitude;
                if (d < best)
                {
                    best = d;
                    bestTF = (i + u) / (samplePos.Length - 1);
                }
            }
            return bestTF;
        }

        public float TFToDistance(float tf)
        {
            Refresh();
            if (sampleDist.Length < 2)
                return 0f;
            float f = Mathf.Clamp01(tf) * (sampleDist.Length - 1);
            int i = Math.Min((int)f, sampleDist.Length - 2);
            return Mathf.Lerp(sampleDist[i], sampleDist[i + 1], f - i);
        }

        public float DistanceToTF(float distance)
        {
            float length = Length;
            if (length <= 0f)
                return 0f;
            distance = Mathf.Clamp(distance, 0f, length);
            int i = Array.BinarySearch(sampleDist, distance);
            if (i >= 0)
                return (float)i / (sampleDist.Length - 1);
            i = Math.Max(~i - 1, 0);
            float span = sampleDist[i + 1] - sampleDist[i];
            float u = span > 0f ? (distance - sampleDist[i]) / span : 0f;
            return (i + u) / (sampleDist.Length - 1);
        }

        public Vector3 Move(ref float tf, ref int direction, float distance, CurvyClamping clamping = CurvyClamping.Clamp)
        {
            float length = Length;
            float d = TFToDistance(tf) + (direction >= 0 ? distance : -distance);
            if (length > 0f)
            {
                if (clamping == CurvyClamping.Loop)
                {
                    d %= length;
                    if (d < 0f)
                        d += length;
                }
                else if (clamping == CurvyClamping.PingPong)
                {
                    while (d < 0f || d > length)
                    {
                        d = d < 0f ? -d : 2f * length - d;
                        direction = -direction;
                    }
                }
                tf = DistanceToTF(d);
            }
            return Interpolate(tf);
        }

        public Vector3 MoveByFast(ref float tf, ref int direction, float distance, CurvyClamping clamping = CurvyClamping.Clamp)
        {
            return Move(ref tf, ref direction, distance, clamping);
        }
    }
}
