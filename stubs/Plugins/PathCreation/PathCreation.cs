// Stand-in for the PathCreation plug-in's core (PathCreator, BezierPath, VertexPath): cubic Bezier paths sampled into vertex paths.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public enum EndOfPathInstruction { Loop, Stop }
    public enum PathSpace { xyz }

    // Anchors with two control points between each pair: a0, c, c, a1, c, c, a2 ... (and two more back to a0 when closed).
    public class BezierPath
    {
        readonly List<Vector3> m_Points = new List<Vector3>();
        readonly bool m_Closed;

        public BezierPath(IEnumerable<Transform> transforms, bool isClosed = false, PathSpace space = PathSpace.xyz)
            : this(Positions(transforms), isClosed) { }

        internal BezierPath(IEnumerable<Vector3> points, bool isClosed)
        {
            m_Closed = isClosed;
            var anchors = new List<Vector3>();
            anchors.AddRange(points);
            if (anchors.Count < 2) throw new ArgumentException("A path needs at least two points.");
            int n = anchors.Count;
            for (int i = 0; i < n; i++)
            {
                if (i > 0) m_Points.Add(Control(anchors, i, false));
                m_Points.Add(anchors[i]);
                if (i < n - 1 || m_Closed) m_Points.Add(Control(anchors, i, true));
            }
            if (m_Closed) m_Points.Add(Control(anchors, 0, false));
        }

        static IEnumerable<Vector3> Positions(IEnumerable<Transform> ts) { foreach (var t in ts) yield return t.position; }
        static IEnumerable<Vector3> Lift(IEnumerable<Vector2> ps) { foreach (var p in ps) yield return p; }

        // A control point lies along the line through the anchor's neighbours, half-way (a third at an open end) towards the neighbour.
        Vector3 Control(List<Vector3> a, int i, bool after)
        {
            int n = a.Count;
            bool hasPrev = i > 0 || m_Closed, hasNext = i < n - 1 || m_Closed;
            Vector3 prev = a[(i - 1 + n) % n], next = a[(i + 1) % n], at = a[i];
            Vector3 neighbour = after ? next : prev;
            if (!hasPrev || !hasNext) return at + (neighbour - at) / 3f;
            Vector3 dir = (next - prev).normalized;
            return at + (after ? dir : -dir) * Vector3.Distance(at, neighbour) * 0.5f;
        }

        internal bool IsClosed => m_Closed;
        internal int NumSegments => m_Points.Count / 3;
        public int NumAnchorPoints => m_Closed ? m_Points.Count / 3 : (m_Points.Count + 2) / 3;
        public Vector3 GetPoint(int i) => m_Points[i];

        internal Vector3[] GetPointsInSegment(int segment) => new[]
        {
            m_Points[segment * 3], m_Points[segment * 3 + 1], m_Points[segment * 3 + 2], m_Points[(segment * 3 + 3) % m_Points.Count]
        };

        internal static Vector3 Evaluate(Vector3[] p, float t)
        {
            float u = 1f - t;
            return u * u * u * p[0] + 3f * u * u * t * p[1] + 3f * u * t * t * p[2] + t * t * t * p[3];
        }
    }

    public class VertexPath
    {
        readonly List<Vector3> m_Vertices = new List<Vector3>();
        readonly List<float> m_Distances = new List<float>();
        readonly bool m_Closed;

        public VertexPath(BezierPath bezierPath, float maxAngleError = 0.3f, float minVertexDst = 0f) : this(bezierPath, null, minVertexDst) { }

        // Each segment is sampled at steps of about minVertexDst (at least 0.05), 8 to 200 samples a segment.
        internal VertexPath(BezierPath bezierPath, Transform space, float minVertexDst)
        {
            m_Closed = bezierPath.IsClosed;
            for (int s = 0; s < bezierPath.NumSegments; s++)
            {
                var p = bezierPath.GetPointsInSegment(s);
                float estimate = Vector3.Distance(p[0], p[1]) + Vector3.Distance(p[1], p[2]) + Vector3.Distance(p[2], p[3]);
                int steps = Mathf.Clamp(Mathf.CeilToInt(estimate / Mathf.Max(minVertexDst, 0.05f)), 8, 200);
                for (int k = s == 0 ? 0 : 1; k <= steps; k++)
                {
                    var v = BezierPath.Evaluate(p, (float)k / steps);
                    m_Vertices.Add(space != null ? space.TransformPoint(v) : v);
                }
            }
            m_Distances.Add(0f);
            for (int i = 1; i < m_Vertices.Count; i++) m_Distances.Add(m_Distances[i - 1] + Vector3.Distance(m_Vertices[i - 1], m_Vertices[i]));
        }

        public float length => m_Distances[m_Distances.Count - 1];

        float Wrap(float dst, EndOfPathInstruction end)
        {
            float len = length;
            if (len <= 0f) return 0f;
            switch (end)
            {
                case EndOfPathInstruction.Loop: return Mathf.Repeat(dst, len);
                default: return Mathf.Clamp(dst, 0f, len);
            }
        }

        int Segment(float d)
        {
            int lo = 1, hi = m_Distances.Count - 1;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (m_Distances[mid] < d) lo = mid + 1; else hi = mid;
            }
            return lo;
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            if (m_Vertices.Count == 1) return m_Vertices[0];
            float d = Wrap(dst, endOfPathInstruction);
            int i = Segment(d);
            float seg = m_Distances[i] - m_Distances[i - 1];
            return Vector3.Lerp(m_Vertices[i - 1], m_Vertices[i], seg > 0f ? (d - m_Distances[i - 1]) / seg : 0f);
        }

        Vector3 GetDirectionAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            if (m_Vertices.Count == 1) return Vector3.forward;
            int i = Segment(Wrap(dst, endOfPathInstruction));
            var dir = (m_Vertices[i] - m_Vertices[i - 1]).normalized;
            return dir == Vector3.zero ? Vector3.forward : dir;
        }

        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            var dir = GetDirectionAtDistance(dst, endOfPathInstruction);
            var up = Mathf.Abs(Vector3.Dot(dir, Vector3.up)) > 0.999f ? Vector3.forward : Vector3.up;
            return Quaternion.LookRotation(dir, up);
        }

        public float GetClosestTimeOnPath(Vector3 worldPoint) => length > 0f ? GetClosestDistanceAlongPath(worldPoint) / length : 0f;

        public float GetClosestDistanceAlongPath(Vector3 worldPoint)
        {
            float best = float.MaxValue, result = 0f;
            for (int i = 1; i < m_Vertices.Count; i++)
            {
                var a = m_Vertices[i - 1];
                var ab = m_Vertices[i] - a;
                float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(worldPoint - a, ab) / ab.sqrMagnitude) : 0f;
                float d = (a + ab * t - worldPoint).sqrMagnitude;
                if (d < best) { best = d; result = m_Distances[i - 1] + t * ab.magnitude; }
            }
            return result;
        }
    }

    public class PathCreator : MonoBehaviour
    {
        public event Action pathUpdated;

        [SerializeField] List<Vector3> m_Anchors = new List<Vector3>();
        BezierPath m_BezierPath;
        VertexPath m_Path;
        BezierPath m_PathOf;
        Matrix4x4 m_PathSpace;

        // A path is held as the anchors of an open path in the creator's own space; with none set, its children are the anchors, else a line 10 units long.
        public BezierPath bezierPath
        {
            get
            {
                if (m_BezierPath != null) return m_BezierPath;
                var anchors = new List<Vector3>(m_Anchors);
                if (anchors.Count < 2)
                {
                    anchors.Clear();
                    foreach (Transform c in transform) anchors.Add(c.localPosition);
                    if (anchors.Count < 2) anchors = new List<Vector3> { new Vector3(-5f, 0f, 0f), new Vector3(5f, 0f, 0f) };
                }
                return m_BezierPath = new BezierPath(anchors, false);
            }
            set
            {
                m_BezierPath = value;
                pathUpdated?.Invoke();
            }
        }

        // The path in world space, sampled again only when the Bezier path or the transform changes.
        public VertexPath path
        {
            get
            {
                var b = bezierPath;
                var m = transform.localToWorldMatrix;
                if (m_Path == null || m_PathOf != b || !m_PathSpace.Equals(m)) { m_Path = new VertexPath(b, transform, 0f); m_PathOf = b; m_PathSpace = m; }
                return m_Path;
            }
        }
    }
}
