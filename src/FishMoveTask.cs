/*
 * Moves a fish along a vertex path by adding travelled distance on each move call and reading its
 * position and rotation from the path at that distance.
 */
using PathCreation;

public class BaseMoveTask
{
	public uint uuid;
	public UnityEngine.Vector3 position;
	public UnityEngine.Quaternion rotation;
	public float speed = 5f;
	public bool needMoving = true;

    public virtual void OnMove(float deltaTime)
    {

    }
}

public class FishMoveTask : BaseMoveTask
{
    public VertexPath path;
    public EndOfPathInstruction endOfPathInstruction;
    protected float distance = 0;

    public override void OnMove(float deltaTime)
    {
        if(path != null)
        {
        	// Distance grows by speed times step, e.g. 5 × 0.02 = 0.1 per call.
        	distance += speed * deltaTime;
			position = path.GetPointAtDistance(distance, endOfPathInstruction);
            rotation = path.GetRotationAtDistance(distance, endOfPathInstruction);
        }
    }
}
