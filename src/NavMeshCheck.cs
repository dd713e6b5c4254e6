/*
 * Casts 50 units down, then up, from pos on layer 8; the first hit writes point and returns true,
 * otherwise point keeps its passed value.
 */
using UnityEngine;




public class NavMeshCheck

{



    public static bool CanMovePosition(Vector3 pos, ref Vector3 point)

    {



        RaycastHit hit;



        // 向下射

        if (Physics.Raycast(pos, -Vector3.up, out hit, 50, 1 << 8))

        {

            point = hit.point;

            return true;

        }



        // 向上射

        if (Physics.Raycast(pos, Vector3.up, out hit, 50, 1 << 8))

        {

            point = hit.point;

            return true;

        }



        return false;



    }

}
