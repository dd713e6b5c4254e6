using System;
using UnityEngine;

namespace PathCreation.Examples
{
    // Base class for scripts that live in the scene and want to access info from PathCreator
    [ExecuteInEditMode]
    public abstract class PathSceneTool : MonoBehaviour
    {
        public PathCreator pathCreator;

        /// <summary>
        /// Raised from OnDestroy; the null check covers having no subscribers.
        /// </summary>
        public event Action onDestroyed;

        /// <summary>
        /// Public entry point that runs the subclass's PathUpdated on demand.
        /// </summary>
        public void TriggerUpdate()
        {
            PathUpdated();
        }

        protected virtual void OnDestroy()
        {
            if (onDestroyed != null)
            {
                onDestroyed();
            }
        }

        /// <summary>
        /// Throws a NullReferenceException when pathCreator is not set.
        /// </summary>
        protected VertexPath path
        {
            get
            {
                return pathCreator.path;
            }
        }

        protected abstract void PathUpdated();

        public bool autoUpdate = true;
    }

}
