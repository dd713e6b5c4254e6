/*
 * Switches a vehicle's Animator animation by writing the enum value to the integer parameter
 * AnimKey. The Animator is looked up on first use and re-enabled if disabled, and a request for
 * the type already set returns at once.
 */
using UnityEngine;




public class VehicleControl : MonoBehaviour

{

    Animator m_animator;

    VehicleAnimType m_curVehicleAnimType;



    /// <summary>

    /// 设置学习信标动画

    /// （剑鱼动画，海豚戏水动画）

    /// </summary>

    /// <param name="animType"></param>

    public void PlayAnimtion(VehicleAnimType animType = VehicleAnimType.Swimming)

    {

        if (m_curVehicleAnimType == animType)

        {

            return;

        }



        if (m_animator == null)

        {

            m_animator = transform.GetComponent<Animator>();

        }



        m_curVehicleAnimType = animType;



        if (!m_animator.enabled)

        {

            m_animator.enabled = true;

        }



        m_animator.SetInteger("AnimKey", (int)animType);

    }

}
