/*
 * Orbits a camera around a target after all updates have run. Yaw x and pitch y come from mouse
 * drag with the right button. Otherwise, while movement input is held, yaw eases back toward the
 * target's heading. The scroll wheel changes the distance. The final pose is built in the target's
 * rotation frame.
 */
using UnityEngine;

public class TestCameraFollow : MonoBehaviour
{
    public UnityEngine.Transform target;
    public float targetHeight = 2;

    public float distance = 5;
    public int maxDistance = 20;
    public float minDistance = 2.5f;

    public float xSpeed = 250;
    public float ySpeed = 120;
    public int yMinLimit = -20;
    public int yMaxLimit = 80;
    public int zoomRate = 20;
    public float rotationDampening = 3;

    float x = 0;
    float y = 0;

    // Use this for initialization
    public void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        // DeltaAngle turns an angle such as 350 into -10, so the pitch limits can clamp it.
        y = Mathf.DeltaAngle(0, angles.x);
    }

    // Update is called once per frame
    public void LateUpdate()
    {
        if (target)
        {
            if (Input.GetMouseButton(1) || Input.GetMouseButton(1))
            {
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            }
            else if (Input.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0)
            {
                float targetRotationAngle = target.eulerAngles.y;
                float currentRotationAngle = transform.eulerAngles.y;
                x = Mathf.LerpAngle(currentRotationAngle, targetRotationAngle, rotationDampening * Time.deltaTime) - targetRotationAngle;
            }
            //distance
            distance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(distance);
            // Zoom scales with the current distance. For example, distance 5, scroll 0.1,
            // deltaTime 0.02 and zoomRate 20 remove 0.2, giving 4.8.
            distance = Mathf.Clamp(distance, minDistance, maxDistance);
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = target.rotation * Quaternion.Euler(y, x, 0);
            // Places the camera distance units behind the target along the view, raised by
            // targetHeight along the target's own up axis.
            Vector3 position = target.position - (rotation * Vector3.forward * distance + target.rotation * new Vector3(0, -targetHeight, 0));

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps the angle by at most one turn, then clamps it. For example, 370 becomes 10, which
    /// stays at 10 within -20 to 80.
    /// </summary>
    public float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
