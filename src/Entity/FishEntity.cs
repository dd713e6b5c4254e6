/*
 * Fish entity whose movement flags come from its fish-school row. Setting fishSchoolConfig also
 * copies its Speed. The ground-move, AI and move-time queries read that row, so they throw if it
 * was never set. Interaction checks use the base config instead: PlayMode and Scope.
 */
using PathCreation;
using UnityEngine;

/// <summary>
/// 沿路径游动的生物实体，鱼群的父类
/// </summary>
public class FishEntity : Entity.EntityParent
{
    private FishSchoolBean m_fishSchoolConfig;

    /// <summary>
    /// 鱼的父节点
    /// </summary>
    public Transform ParentRoot { get; set; }

    /// <summary>
    /// 游动路径
    /// </summary>
    public VertexPath Path { get; set; }

    /// <summary>
    /// 贴地移动的鱼才有刚体
    /// </summary>
    public Rigidbody Rigidbody { get; set; }

    /// <summary>
    /// 鱼群配置；游动速度取自表中的 Speed
    /// </summary>
    public FishSchoolBean fishSchoolConfig
    {
        get { return m_fishSchoolConfig; }
        set
        {
            m_fishSchoolConfig = value;
            if (value != null)
            {
                Speed = value.Speed;
            }
        }
    }

    /// <summary>
    /// MoveType 为 1 的鱼贴着海底移动
    /// </summary>
    public bool IsGroundMove()
    {
        return fishSchoolConfig.MoveType == 1;
    }

    public bool IsHaveAi()
    {
        return fishSchoolConfig.Ai == 1;
    }

    /// <summary>
    /// 一次移动的时长（秒）
    /// </summary>
    public float GetRandomMoveTime()
    {
        return Random.Range(fishSchoolConfig.MoveTimeMin, fishSchoolConfig.MoveTimeMax);
    }

    /// <summary>
    /// PlayMode 为 0 的生物不能互动
    /// </summary>
    public bool IsDontCanPlay()
    {
        return config.PlayMode == 0;
    }

    /// <summary>
    /// 显示tips的目标鱼
    /// </summary>
    public virtual GameObject GetTargetShowFish(bool needChange)
    {
        if (Transform == null)
            return null;
        // Refreshes CenterPointTrans on each call; it becomes null when no child is named
        // centerpoint.
        CenterPointTrans = Transform.Find("centerpoint");
        return GameObject;
    }

    public override bool IsNearMyselfPlayer()
    {
        MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
        if (myselfEntity == null || Transform == null)
            return false;
        // The check is inclusive: a fish exactly Scope away counts as near.
        return (Transform.position - myselfEntity.Transform.position).magnitude <= config.Scope;
    }

    public override bool IsInView()
    {
        if (Camera.main == null || Transform == null) return false;
        Transform camTrans = Camera.main.transform;
        Vector3 p = Camera.main.WorldToViewportPoint(Transform.position);
        Vector3 dir = (Transform.position - camTrans.position).normalized;
        // The viewport range test alone cannot tell front from back, so a positive dot product
        // with the camera's forward is also required.
        return Vector3.Dot(camTrans.forward, dir) > 0 && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
    }
}
