/*
 * Builds one closed Bezier path through the waypoint transforms at start, then moves this object
 * along it each frame. Nothing moves when the waypoint array is empty.
 */
using PathCreation;
using UnityEngine;

namespace PathCreation.Examples
{
    [RequireComponent(typeof(TrailRenderer))]
    public class GeneratePathExample : MonoBehaviour
    {

        public Transform[] waypoints;
        public float speed = 8;

        float dstTravelled;
        VertexPath path;

        void Start()
        {
            if (waypoints.Length > 0)
            {
                // The true argument makes the curve loop back from the last waypoint to the first.
                BezierPath bezierPath = new BezierPath(waypoints, true, PathSpace.xyz);
                path = new VertexPath(bezierPath, .3f, 0f);
            }
        }

        void Update()
        {
            if (path != null)
            {
                // Distance keeps growing without bound, and the path maps it to a point.
                dstTravelled += speed * Time.deltaTime;
                transform.position = path.GetPointAtDistance(dstTravelled);
            }
        }



    }

}
