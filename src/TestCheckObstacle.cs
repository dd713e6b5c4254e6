/*
 * Steers this object toward a target, turning more slowly while obstacle avoidance changes the
 * heading. It always moves along its own forward axis, so the rotation does the steering. It stops
 * once within 0.1 units of the target.
 */
using UnityEngine;

public class TestCheckObstacle : MonoBehaviour
{
    public GameObject target;
    public float force = 50;
    public float speed = 5.0f;

    private void Start()
    {
    }

    private void Update()
    {
        Vector3 dir = target.transform.position - transform.position;
        float mag = dir.magnitude;
        if (mag <= 0.1f)
        {
            Debug.LogError("到达目的地");
            return;
        }
        dir.Normalize();
        // The direction is passed by ref. The returned flag picks a turn rate of 1 instead of 5.
        bool isAvoidObstacle = ObstacleCheck.AvoidObstacles(transform, ref dir, Vector3.one, 1);

        Quaternion q = Quaternion.LookRotation(dir);
        if (isAvoidObstacle)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, q, 1 * Time.deltaTime);
        }
        else
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, q, 5 * Time.deltaTime);
        }
        // Moves along the current facing rather than along dir, so the turn smoothing shapes the
        // path.
        transform.position = transform.position + transform.forward * speed * Time.deltaTime;
    }

    /// <summary>
    /// Casts a ray 1 unit forward against layer 0 only. On a hit it sets dir to forward plus the
    /// surface normal scaled by the force field (50 by default). The local force is only the ray
    /// length.
    /// </summary>
    public void AvoidObstacles(ref Vector3 dir)
    {
        RaycastHit rayhit;
        int layerMask = 1;
        float force = 1f;
        if (Physics.Raycast(transform.position, transform.forward, out rayhit, force, layerMask))
        {
            Debug.DrawLine(transform.position, rayhit.point, Color.green, 0.1f);
            //normal
            Debug.DrawLine(rayhit.point, rayhit.point + rayhit.normal, Color.blue, 0.1f);
            Vector3 avoid = rayhit.normal;
            dir = transform.forward + avoid * this.force;
        }
    }
}
