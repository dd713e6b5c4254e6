/*
 * Component holding a unit's model name and idle animation entry.
 */
using UnityEngine;

/// <summary>
/// 单位使用的模型和待机动画
/// </summary>
public class UnitAnimationType : MonoBehaviour
{
    public string modelName;
    public UnitAnim idleAnimation;
}
