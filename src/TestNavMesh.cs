/*
 * A button snaps the agent onto the ground and computes a navmesh path to the target. It stores
 * the path's corners flattened to height 0 and spawns a marker at each corner. Update then walks
 * those corners one at a time in the XZ plane.
 */
using UnityEngine;
using UnityEngine.AI;

public class TestNavMesh : MonoBehaviour
{

    public NavMeshAgent m_agent;

    bool move = false;

    public GameObject target;
    private Vector3[] movePath;
    private int idx = 0;
    private float ySpeed = 5;
    private void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 150, 80), "移动"))
        {
            if (target != null)
            {
                // Both points are projected straight down onto a collider. If nothing is hit,
                // __GetPos returns the world origin.
                Vector3 pos = __GetPos(transform.position);
                Vector3 targetPos = __GetPos(target.transform.position);

                m_agent.transform.position = pos;
                NavMeshPath path = new NavMeshPath();
                // Update reads movePath[idx] and stops once idx passes the last corner.
                m_agent.CalculatePath(targetPos, path);
                Debug.LogError(path.corners.Length + ",");
                move = true;
                idx = 0;
                movePath = path.corners;
                GameObject obj = Resources.Load<GameObject>("111");
                for (int i = 0; i < path.corners.Length; i++)
                {
                    movePath[i].y = 0;
                    GameObject clone = GameObject.Instantiate(obj);

                    clone.transform.position = path.corners[i];
                }
            }
        }
    }

    void Update()
    {
        // Stops before movePath[idx] is read past its end. An empty path stops on the first frame.
        if (move && idx >= movePath.Length)
        {
            move = false;
        }
        if (move)
        {
            Vector3 tempTarget = movePath[idx];
            Vector3 pos = this.transform.position;
            pos.y = 0;

            float mag = Vector3.Magnitude(tempTarget - pos);
            // A corner counts as reached within 0.01 units. Otherwise the object moves 10% of the
            // remaining gap per frame, so a 10-unit gap closes by 1 unit.
            if (mag <= 0.01f)
            {
                Debug.LogError(idx);
                idx++;
            }
            else
            {
                pos = Vector3.Lerp(pos, tempTarget, 0.1f);
            }

            Vector3 dir = target.transform.position - this.transform.position;
            dir = dir.normalized;
            // Keeps only the height part of the normalized direction to the target. The final
            // height is therefore ySpeed times that part, for example 5 when the target is
            // straight above.
            dir.x = 0;
            dir.z = 0;

            Vector3 tempDir = Vector3.zero;
            tempDir += dir * ySpeed;
            tempDir += pos;
            this.transform.position = tempDir;
        }
    }

    private Vector3 __GetPos(Vector3 pos)
    {
        bool isRay = Physics.Raycast(pos, -Vector3.up, out RaycastHit hit);
        if (isRay)
        {
            Debug.LogError(hit.collider.gameObject.name);
            return hit.point;
        }
        return Vector3.zero;
    }

}
