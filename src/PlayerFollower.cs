using UnityEngine;
using PathCreation;

/// <summary>
/// Moves along a path at a constant speed; the end-of-path instruction decides whether it loops,
/// reverses or stops.
/// </summary>
public class PlayerFollower : MonoBehaviour {

	public PathCreator pathCreator;
	public EndOfPathInstruction endOfPathInstruction;
	public float speed = 5;
	public float distanceTravelled;
	public IgnoreAxis ignoreAxis;

	public enum IgnoreAxis {ZAxis, None}

	void Start() {
		if (pathCreator != null) {
			// Subscribes only when a path is assigned at Start; a path set later is not watched.
			pathCreator.pathUpdated += OnPathChanged;
		}
	}

	void Update() {
		if (pathCreator != null) {
            // Distance keeps growing; the path maps it with the end-of-path rule.
            distanceTravelled += speed * Time.deltaTime;
			transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
			Vector3 rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction).eulerAngles;
			if (ignoreAxis == IgnoreAxis.ZAxis) {
				// Removes roll so the follower stays upright on banked paths.
				rotation.z = 0.0f;
			}
            transform.rotation = Quaternion.Euler(rotation);
		}
	}

	// If the path changes during the game, update the distance travelled so that the follower's position on the new path
	// is as close as possible to its position on the old path
	void OnPathChanged() {
		distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
	}

}
