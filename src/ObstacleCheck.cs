/*
 * Bends a movement direction away from nearby geometry by raycasting from a transform and adding
 * the hit surface's normal to dir. Casts run in a fixed order: forward, down, up, right, then
 * left. Each cast after the forward one runs only while no earlier cast has hit, so at most one
 * normal is added per call. Every ray length is a base length times a scale component, capped by
 * its maximum.
 */
using UnityEngine;




public class ObstacleCheck

{

    // 是否输出射线指示

    static bool debugDraw = true;

    /// <summary>
    /// Gain applied to the length-scaled normal before it is added to dir.
    /// </summary>
    static float force = 0.8f;

    static float ForwardAvoid = 3.0f;

    static float UpAvoid = 1.5f;

    static float RightAvoid = 1.5f;



    /// <summary>
    /// Caps on the scaled ray lengths; a scale large enough to exceed them yields exactly these
    /// lengths.
    /// </summary>
    static float MaxForwardAvoid = 3.5f;

    static float MaxUpAvoid = 2f;

    static float MaxRightAvoid = 2.5f;

    /// <summary>
    /// Returns true when a cast hit and dir was changed; dir is modified in place and is not
    /// renormalized afterwards.
    /// </summary>
    public static bool AvoidObstacles(Transform transform, ref Vector3 dir, Vector3 scale, int layerMask)

    {

        bool result = false;



        //Raycast forward

        RaycastHit hit;

        // This local shadows the static field of the same name, which is why the static value is
        // read through the class name.
        float ForwardAvoid = ObstacleCheck.ForwardAvoid * scale.z;

        ForwardAvoid = ForwardAvoid > ObstacleCheck.MaxForwardAvoid ? ObstacleCheck.MaxForwardAvoid : ForwardAvoid;

        if (Physics.Raycast(transform.position, transform.forward, out hit, ForwardAvoid, layerMask))

        {

            if (debugDraw)

            {

                Debug.DrawLine(transform.position, hit.point, Color.green, 0.02f);

                Debug.DrawLine(hit.point, hit.point + hit.normal, Color.blue, 0.02f);

            }



            Vector3 normal = hit.normal;

            // The normal is scaled by the ray length only when that length exceeds 1. With scale.z
            // 2 the length is 6, capped to 3.5, so dir gains the normal times 3.5 * 0.8 = 2.8.
            // With scale.z 0.3 the length is 0.9, so dir gains the normal times 0.8.
            normal = ForwardAvoid > 1 ? normal * ForwardAvoid : normal;

            dir = dir + normal * ObstacleCheck.force;



            result = true;

        }



        //Raycast down

        float UpAvoid = ObstacleCheck.UpAvoid * scale.y;

        UpAvoid = UpAvoid > ObstacleCheck.MaxUpAvoid ? ObstacleCheck.MaxUpAvoid : UpAvoid;

        // The down and up rays share the y scale and the cap of 2: scale.y 1 gives 1.5, and
        // scale.y 2 gives 3, capped to 2.
        if (!result && Physics.Raycast(transform.position, -transform.up, out hit, UpAvoid, layerMask))

        {

            if (debugDraw)

            {

                Debug.DrawLine(transform.position, hit.point, Color.green, 0.02f);

                Debug.DrawLine(hit.point, hit.point + hit.normal, Color.blue, 0.02f);

            }



            Vector3 normal = hit.normal;

            normal = UpAvoid > 1 ? normal * UpAvoid : normal;

            dir = dir + normal * ObstacleCheck.force;



            result = true;

        }



        //Raycast up

        float UpAvoid1 = ObstacleCheck.UpAvoid * scale.y;

        UpAvoid1 = UpAvoid1 > ObstacleCheck.MaxUpAvoid ? ObstacleCheck.MaxUpAvoid : UpAvoid1;

        if (!result && Physics.Raycast(transform.position, transform.up, out hit, UpAvoid1, layerMask))

        {

            if (debugDraw)

            {

                Debug.DrawLine(transform.position, hit.point, Color.green, 0.02f);

                Debug.DrawLine(hit.point, hit.point + hit.normal, Color.blue, 0.02f);

            }



            Vector3 normal = hit.normal;

            normal = UpAvoid1 > 1 ? normal * UpAvoid1 : normal;

            dir = dir + normal * ObstacleCheck.force;



            result = true;

        }



        // right

        float RightAvoid = ObstacleCheck.RightAvoid * scale.y;

        // The sideways rays are also sized by scale.y, with base 1.5 and cap 2.5; their debug
        // lines are white and black rather than green and blue.
        RightAvoid = RightAvoid > ObstacleCheck.MaxRightAvoid ? ObstacleCheck.MaxRightAvoid : RightAvoid;

        if (!result && Physics.Raycast(transform.position, transform.right, out hit, RightAvoid, layerMask))

        {

            if (debugDraw)

            {

                Debug.DrawLine(transform.position, hit.point, Color.white, 0.02f);

                Debug.DrawLine(hit.point, hit.point + hit.normal, Color.black, 0.02f);

            }



            Vector3 normal = hit.normal;

            normal = RightAvoid > 1 ? normal * RightAvoid : normal;

            dir = dir + normal * ObstacleCheck.force;



            result = true;

        }



        //neg right

        float RightAvoid1 = ObstacleCheck.RightAvoid * scale.y;

        RightAvoid1 = RightAvoid1 > ObstacleCheck.MaxRightAvoid ? ObstacleCheck.MaxRightAvoid : RightAvoid1;

        if (!result && Physics.Raycast(transform.position, -transform.right, out hit, RightAvoid1, layerMask))

        {

            if (debugDraw)

            {

                Debug.DrawLine(transform.position, hit.point, Color.white, 0.02f);

                Debug.DrawLine(hit.point, hit.point + hit.normal, Color.black, 0.02f);

            }



            Vector3 normal = hit.normal;

            normal = RightAvoid1 > 1 ? normal * RightAvoid1 : normal;

            dir = dir + normal * ObstacleCheck.force;



            result = true;

        }



        return result;

    }

}
