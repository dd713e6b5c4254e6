/*
 * Caches the PathCreator on this object and a Transform found through GetComponentInChildren.
 */
using PathCreation;
using UnityEngine;

public class TestPath : MonoBehaviour
{
    private PathCreator m_pathCreater;

    private Transform m_fishFlock;

    void Start()
    {
        m_pathCreater = this.gameObject.GetComponent<PathCreator>();
        // GetComponentInChildren checks the object itself first, so this receives this object's
        // own Transform.
        m_fishFlock = this.transform.GetComponentInChildren<Transform>();
    }

}
