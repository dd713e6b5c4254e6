/*
 * Moves the object along a PathCreator path at a constant speed, and adds a wandering offset on
 * top of that. The offset travels in straight lines toward random points at distance
 * aroundMoveRadius from the current path point. Update sets the path pose first, and __AroundMove
 * then overwrites the position with the path point plus the offset. The gizmos draw the path
 * point, the sphere around it and the current target.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using PathCreation;

// Moves along a path at constant speed.
// Depending on the end of path instruction, will either loop, reverse, or stop at the end of the path.
//将对象沿着某个路径运动，路径是使用第三方插件PathCreate制作的
public class FishPathFollower : MonoBehaviour
{
    public PathCreator pathCreator;
    public EndOfPathInstruction endOfPathInstruction;
    public float speed = 5;
    /// <summary>
    /// Grows by speed each second; how values past the path's length map to a point is decided by
    /// endOfPathInstruction.
    /// </summary>
    float distanceTravelled;

    /// <summary>
    /// Offset added to the path point; it starts at zero.
    /// </summary>
    Vector3 m_aroundMovePosition = Vector3.zero;
    /// <summary>
    /// Vector3.zero means there is no target, and __AroundMove picks a new one on its next call.
    /// </summary>
    Vector3 m_aroundMoveTarget = Vector3.zero;
    /// <summary>
    /// Set once when a target is chosen and normalized each frame, so the offset moves in a
    /// straight line.
    /// </summary>
    Vector3 m_aroundMoveDirection = Vector3.zero;

    float aroundMoveSpeed = 1f;
    float aroundMoveRadius = 3f;

    private void OnDrawGizmos()
    {
        if (pathCreator == null)
        {
            return;
        }
        Vector3 point = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
        Gizmos.DrawSphere(point, 0.07f);

        Gizmos.DrawWireSphere(point, aroundMoveRadius);
        Gizmos.DrawWireCube(point + m_aroundMoveTarget, Vector3.one * 0.2f);
    }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 200, 100), "uuuuuu"))
        {
            // Rotating (0,3,0) about Z only gives a target on a circle of radius 3 in the XY
            // plane.
            Vector3 t = Vector3.up * aroundMoveRadius;
            t = Quaternion.Euler(0f, 0, UnityEngine.Random.Range(0f, 360f))  * t;
            m_aroundMoveTarget = t;
            m_aroundMoveDirection = m_aroundMoveTarget - m_aroundMovePosition;
        }
    }

    void Update()
    {
        if (pathCreator != null)
        {
            distanceTravelled += speed * Time.deltaTime;
            transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
            Quaternion t = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
            Vector3 rotation = t.eulerAngles;
            // Drops roll, so the object follows the path's yaw and pitch but stays upright.
            rotation.z = 0;
            transform.rotation = Quaternion.Euler(rotation);
        }
        __AroundMove();
    }

    void __AroundMove()
    {
        if(m_aroundMoveTarget == Vector3.zero)
        {
            Vector3 t = Vector3.up * aroundMoveRadius;
            t = Quaternion.Euler(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f)) * t;
            m_aroundMoveTarget = t;
            m_aroundMoveDirection = m_aroundMoveTarget - m_aroundMovePosition;
        }

        if (m_aroundMoveTarget != Vector3.zero)
        {
            Vector3 dir = m_aroundMoveDirection.normalized;
            // With aroundMoveSpeed 1 and a 0.02 s frame, the offset moves 0.02 units.
            Vector3 speed = dir* aroundMoveSpeed * Time.deltaTime;
            m_aroundMovePosition += speed;
            // Equals |target|² minus offset·target. For target (0,3,0) and offset (0,3.02,0) this
            // is 9 − 9.06 < 0, so the target counts as reached.
            var t = Vector3.Dot(m_aroundMoveTarget - m_aroundMovePosition, m_aroundMoveTarget);
            if (t <= 0)
            {
                Debug.LogError("到达目标");
                m_aroundMovePosition = m_aroundMoveTarget;
                m_aroundMoveTarget = Vector3.zero;
            }
            if (pathCreator != null)
            {
                // The offset is added in world axes and is not rotated with the object.
                transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction) + m_aroundMovePosition;
            }
        }
    }
}
