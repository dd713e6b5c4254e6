/*
 * On a left click, casts a ray from the main camera through the mouse, up to 100 units, against
 * the Ground layer only. The hit point becomes the destination of the NavMeshAgent on this object.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavMeshTest : MonoBehaviour
{
    int targetMask;
    private NavMeshAgent agent;
    // Start is called before the first frame update
    void Start()
    {
        targetMask = LayerMask.GetMask("Ground");
        agent = this.gameObject.GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100, targetMask))
            {
                Vector3 target = hit.point;
                Debug.LogError(target);
                agent.destination = target;
            }
        }
    }
}
