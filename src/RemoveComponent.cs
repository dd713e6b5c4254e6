/*
 * HideLodGroud disables every LODGroup found on this object and its active descendants.
 */
using UnityEngine;

public class RemoveComponent : MonoBehaviour
{
    public void Remove()
    {

    }

    public void Add()
    {
        MeshRenderer[] ms = this.transform.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer m in ms)
        {
        }
    }

    public void HideLodGroud()
    {
        LODGroup[] lodGroups = this.transform.GetComponentsInChildren<LODGroup>();
        foreach (LODGroup group in lodGroups)
        {
            group.enabled = false;
        }
    }
}
