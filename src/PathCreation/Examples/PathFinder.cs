using UnityEngine;

namespace PathCreation.Examples
{
    public class PathFinder : MonoBehaviour
    {
        public float speed = 5;
        public PathCreator pathCreator;
        public EndOfPathInstruction endOfPathInstruction;
        /// <summary>
        /// Placement depends only on this value, which grows by speed each frame and is reset to
        /// the closest point when the path updates.
        /// </summary>
        public float distanceTravelled;

        void Start()
        {
            if (pathCreator != null)
            {
                // Subscribed to the pathUpdated event so that we're notified if the path changes during the game
                pathCreator.pathUpdated += OnPathChanged;
            }
        }

        void Update()
        {
            // With no PathCreator the transform is left alone.
            if (pathCreator != null)
            {
                distanceTravelled += speed * Time.deltaTime;
                transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
                transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
            }
        }

        // If the path changes during the game, update the distance travelled so that the follower's position on the new path
        // is as close as possible to its position on the old path
        void OnPathChanged()
        {
            distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
        }
    }
}
