using UnityEngine;

public class TeshShowPoint : MonoBehaviour
{
    public Vector3 scale;
    // Start is called before the first frame update
    void Start()
    {
    }

    void OnDrawGizmos()
    {
        // The cube is a third of localScale, so a scale of 3 draws a unit cube.
        Gizmos.DrawCube(this.transform.position, this.transform.localScale/3);
    }
}
