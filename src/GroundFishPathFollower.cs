using UnityEngine;
using PathCreation;
[RequireComponent(typeof(Rigidbody))]
public class GroundFishPathFollower : MonoBehaviour
{
    public float speed = 5;
    public PathCreator pathCreator;
    public EndOfPathInstruction endOfPathInstruction;
    float distanceTravelled;

    private Rigidbody rd = null;

    float tempValue;

    void Start()
    {
        if (pathCreator != null)
        {
            // Subscribed to the pathUpdated event so that we're notified if the path changes during the game
            pathCreator.pathUpdated += OnPathChanged;
        }

        rd = this.transform.GetComponent<Rigidbody>();
        // Rotation is left free with no angular drag; orientation is set each frame by
        // MoveRotation.
        rd.angularDrag = 0;
        rd.freezeRotation = false;
    }

    // Move the object along the path every frame
    void Update()
    {
        // Unlike Start, Update assumes pathCreator is set.
        distanceTravelled += speed * Time.deltaTime;

        tempValue += speed * Time.deltaTime;
        if (tempValue >= pathCreator.path.length)
        {
            // Wraps into the path length, e.g. 103 on a path of length 100 becomes 3.
            tempValue = tempValue % pathCreator.path.length;
        }


        Vector3 toPos = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
        Vector3 dir = toPos - this.transform.position;
        // Height is ignored, so the body keeps its y and closes the whole horizontal gap in one
        // MovePosition.
        dir.y = 0;
        //断点获取坐标
        rd.MovePosition(this.transform.position + dir);

        Quaternion pathQuaternion = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
        Vector3 pathEuler = pathQuaternion.eulerAngles;
        // Roll is dropped so the fish stays level; the slerp eases toward the path heading at rate
        // 3 per second.
        pathEuler.z = 0;

        Quaternion thisQua = this.transform.rotation;
        //目标
        Quaternion toQua = Quaternion.Euler(pathEuler);
        //中间过渡值
        Quaternion tempQua = Quaternion.Slerp(thisQua, toQua, 3 * Time.deltaTime);

        //断点获取旋转
        rd.MoveRotation(tempQua);
    }


    // If the path changes during the game, update the distance travelled so that the follower's position on the new path
    // is as close as possible to its position on the old path
    void OnPathChanged()
    {
        // Moves the follower's distance to the point on the new path nearest its current position.
        distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
    }
}
