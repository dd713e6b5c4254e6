/*
 * Initialize stores the camera transform and layer mask and must be called before the calculate
 * methods. A ray runs from the target backwards along the camera's forward, and a hit within
 * distance shortens the result. For example, with distance 5 and a wall at 3, the result is 3 and
 * the position is targetPos minus forward times 3.
 */
using UnityEngine;

/// <summary>
/// 相机防穿墙：从目标向相机方向检测遮挡，被挡时相机拉近到遮挡点
/// </summary>
public class ViewCollisionComponent
{
    private Transform m_cameraTrans;
    private LayerMask m_mask;

    /// <summary>
    /// 最近一次检测是否被遮挡
    /// </summary>
    public bool IsCollision { get; private set; }

    public void Initialize(Transform cameraTrans, LayerMask mask)
    {
        m_cameraTrans = cameraTrans;
        m_mask = mask;
    }

    /// <summary>
    /// 返回相机在 distance 内离目标最远且不被遮挡的距离
    /// </summary>
    public float CalculateMaximumDistanceFromTarget(Vector3 targetPos, float distance)
    {
        RaycastHit hit;
        // -forward points from the target back toward the camera, so hits lie between the target
        // and the camera.
        IsCollision = Physics.Raycast(targetPos, -m_cameraTrans.forward, out hit, distance, m_mask);
        return IsCollision ? hit.distance : distance;
    }

    /// <summary>
    /// 返回相机应处的位置：被遮挡时为遮挡点，否则为 distance 处
    /// </summary>
    public Vector3 CalculateMaximumDistanceFromTarget_New(Vector3 targetPos, float distance)
    {
        float maxDistance = CalculateMaximumDistanceFromTarget(targetPos, distance);
        return targetPos - m_cameraTrans.forward * maxDistance;
    }
}
