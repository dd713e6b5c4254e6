/*
 * The button spawns the prefab as a child with an identity local transform. If LOD1's first
 * renderer is a SkinnedMeshRenderer with at most 300 vertices, that renderer is replaced by a
 * static MeshRenderer holding a baked copy of its current pose, and the change is written back
 * into the LODGroup.
 */
using UnityEngine;

public class SkinToMesh : MonoBehaviour
{
    public GameObject prefab;
    // Start is called before the first frame update
    void Start()
    {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 100, 80), "create"))
        {
            if (prefab != null)
            {
                GameObject go = GameObject.Instantiate(prefab);
                go.transform.parent = this.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                LODGroup lodGroup = go.GetComponent<LODGroup>();
                if (lodGroup != null)
                {
                    //找到LOD1级别
                    LOD[] lods = lodGroup.GetLODs();
                    if (lods.Length > 1)
                    {
                        //先cast到正式的带Animation的skinnedMeshRenderer
                        SkinnedMeshRenderer smr = (SkinnedMeshRenderer)lods[1].renderers[0];
                        if (smr != null && smr.sharedMesh.vertices.Length <= 300)
                        {

                            MeshFilter mf = smr.gameObject.AddComponent<MeshFilter>();
                            Material mat = smr.sharedMaterial;
                            // Reading mf.mesh on a new MeshFilter creates an empty mesh, which
                            // BakeMesh fills with the current skinned pose.
                            smr.BakeMesh(mf.mesh);
                            // The skinned renderer is removed before MeshRenderer is added; its
                            // material was saved first so it can be reused.
                            DestroyImmediate(smr);
                            MeshRenderer mr = mf.gameObject.AddComponent<MeshRenderer>();
                            mr.material = mat;
                            lods[1].renderers[0] = mr;
                            // GetLODs returns a copy, so the edited array only takes effect
                            // through SetLODs.
                            lodGroup.SetLODs(lods);
                        }
                    }
                }
            }
        }
    }
}
