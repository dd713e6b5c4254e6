/*
 * Fills the holder with prefab copies laid out along the path, at both edit time and run time.
 * Each path update rebuilds the whole set: the old children are destroyed first, then new copies
 * are placed at even distances along the path.
 */
using UnityEngine;

namespace PathCreation.Examples
{
    [ExecuteInEditMode]
    public class PathPlacer : PathSceneTool
    {
        public GameObject prefab;
        public GameObject holder;

        public float spacing = 3;
        const float minSpacing = .1f;

        void Generate()
        {
            if (pathCreator != null && prefab != null && holder != null)
            {
                DestroyObjects();

                VertexPath path = pathCreator.path;
                // The floor keeps the loop below finite. For example, a spacing of 0 becomes 0.1,
                // which gives 100 copies on a path of length 10.
                spacing = Mathf.Max(minSpacing, spacing);
                float dst = 0;

                // A point exactly at the path length is never placed. For example, length 10 with
                // spacing 3 places copies at 0, 3, 6 and 9.
                while (dst < path.length)
                {
                    Vector3 point = path.GetPointAtDistance(dst);
                    Quaternion rot = path.GetRotationAtDistance(dst);
                    Instantiate(prefab, point, rot, holder.transform);
                    dst += spacing;
                }
            }
        }

        void DestroyObjects()
        {
            int numChildren = holder.transform.childCount;
            // Children are removed from the last index down, so each removal leaves the indices
            // still to be visited unchanged.
            for (int i = numChildren - 1; i >= 0; i--)
            {
                DestroyImmediate(holder.transform.GetChild(i).gameObject, false);
            }
        }

        protected override void PathUpdated()
        {
            if (pathCreator != null)
            {
                Generate();
            }
        }
    }
}
