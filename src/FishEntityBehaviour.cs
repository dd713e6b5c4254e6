/*
 * Moves one fish along its flock's path and adds a wandering offset around the path point. Init
 * must run first: it binds the flock, turns the start fraction into a distance along the path and
 * reads the wander speed and radius from the flock's config. Each Update advances that distance by
 * the flock speed, looping at the path end, and __AroundMove writes the final position.
 */
using PathCreation;
using UnityEngine;

public class FishEntityBehaviour : MonoBehaviour
{
    private FishFlockEntity m_en;

    private Vector3 m_posOffset;

    private float m_startPos;

    private float m_curDistance;

    private Vector3 m_aroundMovePosition = Vector3.zero;
    private Vector3 m_aroundMoveTarget = Vector3.zero;
    private Vector3 m_aroundMoveDirection = Vector3.zero;
    private float m_aroundMoveSpeed = 1;
    private float m_aroundMoveRadius = 3;

    public FishFlockEntity En
    {
        get
        {
            return m_en;
        }
    }

    public void Init(FishFlockEntity en, float pos, Vector3 posOffset)
    {
        m_en = en;
        m_startPos = pos;
        m_posOffset = posOffset;
        // The start fraction scales the path length, e.g. pos 0.25 on a path of length 40 gives a
        // start distance of 10.
        m_curDistance = En.Path.length * pos;
        m_aroundMoveSpeed = m_en.fishSchoolConfig.AroundMoveSpeed;
        m_aroundMoveRadius = m_en.fishSchoolConfig.AroundMoveRadius;
        transform.position = En.Path.GetPointAtDistance(m_curDistance, EndOfPathInstruction.Loop);
        transform.rotation = En.Path.GetRotationAtDistance(m_curDistance, EndOfPathInstruction.Loop);

        // The offset is read in the frame of the path point just set, so it follows the path's
        // heading.
        var ret = transform.TransformPoint(m_posOffset);
        transform.position = ret;
    }

    void Update()
    {
        if (En != null)
        {
            if (En.Path == null)
            {
                return;
            }
            m_curDistance += En.Speed * Time.deltaTime;
            var position = En.Path.GetPointAtDistance(m_curDistance, EndOfPathInstruction.Loop);
            __AroundMove(position);
            var rotation = En.Path.GetRotationAtDistance(m_curDistance, EndOfPathInstruction.Loop);
            var rotationVector = rotation.eulerAngles;
            // Zeroing the Z Euler angle removes roll, so the fish stays upright however the path
            // banks.
            rotationVector.z = 0;
            rotation = Quaternion.Euler(rotationVector);
            transform.rotation = rotation;
        }
    }
    private void __AroundMove(Vector3 pathPosition)
    {
        // A zero target means none is active, so a new one is picked at a random point on a sphere
        // of the wander radius around the path point.
        if (m_aroundMoveTarget == Vector3.zero)
        {
            var dir = Vector3.up * m_aroundMoveRadius;
            dir = Quaternion.Euler(Random.Range(0, 360f), Random.Range(0, 360f), Random.Range(0, 360f)) * dir;
            m_aroundMoveTarget = dir;
            m_aroundMoveDirection = m_aroundMoveTarget - m_aroundMovePosition;
        }

        if (m_aroundMoveTarget != Vector3.zero)
        {
            var dir = m_aroundMoveDirection.normalized;
            var offset = dir * m_aroundMoveSpeed * Time.deltaTime;
            m_aroundMovePosition = m_aroundMovePosition + offset;

            // The dot turns non-positive once the offset passes the plane through the target that
            // faces away from the centre, e.g. target (0,3,0) and offset (0,3.1,0) give -0.3, so
            // the offset snaps to the target and a new one is chosen next frame.
            var dic = Vector3.Dot(m_aroundMoveTarget - m_aroundMovePosition, m_aroundMoveTarget);
            if (dic <= 0)
            {
                m_aroundMovePosition = m_aroundMoveTarget;
                m_aroundMoveTarget = Vector3.zero;
            }
            transform.position = pathPosition + m_aroundMovePosition;
        }
    }
}
