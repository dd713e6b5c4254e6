/*
 * Records the last requested animation name, then plays that state on the first Animator found on
 * this object or its children.
 */
using UnityEngine;

/// <summary>
/// 播放单位身上的动画
/// </summary>
public class UnitAnimation : MonoBehaviour
{
    public string animName;

    public void PlayAnimation(string name)
    {
        animName = name;
        // Looked up on every call; with no Animator present, only the name is recorded.
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.Play(name);
        }
    }
}
