/*
 * Builds the skinned mesh of a character from named parts on a shared skeleton. Each part records
 * a mesh, its materials and the names of its bones. Generate merges the recorded parts into one
 * SkinnedMeshRenderer on the skeleton object. A single part is used as is. Several parts are
 * combined either with one sub-mesh per part, or into one sub-mesh whose textures are packed into
 * an atlas. Bones are matched by name against the transforms cached in SetSkeleton, so SetSkeleton
 * must run before Generate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAvatar : MonoBehaviour {
    /// <summary>
    /// Holds references to a renderer's shared mesh and materials plus bone names; the transforms
    /// themselves are looked up later on the target skeleton.
    /// </summary>
    public class SkinMeshInfo {
        public string skinMeshName;
        public Material[] materials;
        public Mesh mesh;
        public string[] bonesName;

        public void Clear() {
            skinMeshName = null;
            materials = null;
            mesh = null;
            bonesName = null;
        }
    }

    private GameObject _skeleton;
    private List<SkinMeshInfo> _skmrInfos = new List<SkinMeshInfo>();
    private Transform[] _allChildTs;
    private List<Transform> bones = new List<Transform>();

    /// <summary>
    /// Shared by all instances. Every 40th OnDestroy unloads unused assets and forces a garbage
    /// collection, then the count restarts.
    /// </summary>
    private static int playerNum;
    private static int playerLimit = 40;

    public Action onEnable; 

    void OnDestroy() {
        for(int i = _skmrInfos.Count - 1; i >= 0; i--) {
            _skmrInfos[i].Clear();
        }
        _skmrInfos.Clear();
        _skeleton = null;
        _allChildTs = null;
        onEnable = null;

        playerNum++;
        if (playerNum == playerLimit)
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
            playerNum = 0;
        }
    }

    public void SetSkeleton(GameObject skeleton) {
        _skeleton = skeleton;
        // Includes inactive children; AddBoneTo searches this array, so bones added to the
        // skeleton later are not found.
        _allChildTs = _skeleton.GetComponentsInChildren<Transform>(true);
    }

    public void ChangeSkinnedMesh(string name, GameObject prefab, bool generate, bool combine = true) {
        // A part with the same name is dropped first, so each name appears at most once in
        // _skmrInfos.
        RemoveSkinMeshInfo(name, false);
        _InitSkinMeshInfo(prefab, name);
        if (generate)
            Generate(combine);
    }

    public void RemoveSkinMeshInfo(string name, bool generate) {
        SkinMeshInfo skm = GetSkinMeshInfo(name);
        if (skm != null) {
            skm.Clear();
            _skmrInfos.Remove(skm);
            if (generate)
                Generate();
        }
    }

    private SkinMeshInfo GetSkinMeshInfo(string name) {
        return _skmrInfos.Find(sm => { return sm.skinMeshName == name; });
    }

    private void _InitSkinMeshInfo(GameObject prefab, string name) {
        SkinnedMeshRenderer sk = prefab.GetComponent<SkinnedMeshRenderer>();
        if (sk == null) {
            // A prefab without a renderer on its root uses the first one among its children; with
            // none at all, indexing [0] throws.
            sk = prefab.GetComponentsInChildren<SkinnedMeshRenderer>(true)[0];
        }
        _InitSkinMeshInfo(sk, name);
    }

    void OnEnable() {
        if (onEnable != null)
        {
            onEnable();
        }            
    }

    private void _InitSkinMeshInfo(SkinnedMeshRenderer sk, string name) {
        Transform[] trans = sk.bones;
        int length = trans.Length;
        string[] bonesName = new string[length];
        for(int i = 0; i < length; i++) {
            bonesName[i] = trans[i].name;
        }

        SkinMeshInfo skm = new SkinMeshInfo();
        skm.skinMeshName = name;
        skm.mesh = sk.sharedMesh;
        skm.materials = sk.sharedMaterials;
        skm.bonesName = bonesName;

        _skmrInfos.Add(skm);
    }

    public void Generate(bool combine = true) {
        int size = _skmrInfos.Count;
        // With no parts recorded, the existing renderer is left untouched.
        if (size == 0)
            return;
        // Bone order follows part order, then each part's bone order, matching how the combined
        // mesh's bone weights are laid out.
        bones.Clear();

        Mesh mesh = new Mesh();
        Material[] materials = null;
        Material material = null;
        List<Vector2[]> uvsOrigin = null;
        Texture2D texture = null;
        Transform[] boneTransform = null;
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        if (size > 1) {
            List<Material> materialList = new List<Material>();
            for (int i = 0; i < size; i++) {
                SkinMeshInfo smi = _skmrInfos[i];
                AddMeshTo(smi, combineInstances);
                materialList.AddRange(smi.materials);
                AddBoneTo(smi, bones);
            }
            
            // Atlas path: every part's _MainTex is packed into one texture, UVs are remapped into
            // each part's rectangle, and one unlit material draws the result.
            if (combine) {
                boneTransform = bones.ToArray();
                material = new Material(Shader.Find("Unlit/Texture"));
                uvsOrigin = new List<Vector2[]>();
                List<Texture2D> textures = new List<Texture2D>();
                for (int i = 0; i < materialList.Count; i++) {
                    textures.Add(materialList[i].GetTexture("_MainTex") as Texture2D);
                }
                TextureFormat format = TextureFormat.RGB24;
                format = TextureFormat.ETC2_RGB;
                texture = new Texture2D(512, 512, format, true);
                // Returns one rect per texture, in input order, in normalized 0..1 texture
                // coordinates.
                Rect[] rects = texture.PackTextures(textures.ToArray(), 0);//将多张图片打包成一张      
                material.mainTexture = texture;
                for (int i = 0; i < combineInstances.Count; i++) {
                    CombineInstance ci = combineInstances[i];
                    Vector2[] uvs = ci.mesh.uv;
                    Vector2[] newUvs = new Vector2[uvs.Length];
                    for (int j = 0; j < uvs.Length; j++) {
                        // UV scaled into the part's rectangle. With a rect at x 0.5, y 0, width
                        // 0.5, height 0.5, a UV of (0.2,0.4) becomes (0.6,0.2).
                        newUvs[j] = new Vector2(uvs[j].x * rects[i].width + rects[i].x, uvs[j].y * rects[i].height + rects[i].y);
                    }
                    uvsOrigin.Add(combineInstances[i].mesh.uv);
                    // This writes to the part's mesh; the saved UVs are written back after the
                    // renderer is set up below.
                    combineInstances[i].mesh.uv = newUvs;
                }
                // mergeSubMeshes true makes a single sub-mesh for the one atlas material;
                // useMatrices false combines vertices as they are.
                mesh.CombineMeshes(combineInstances.ToArray(), true, false);
            } else {
                boneTransform = bones.ToArray();
                materials = materialList.ToArray();
                // Keeps one sub-mesh per part, each drawn by the entry at the same position in
                // materials.
                mesh.CombineMeshes(combineInstances.ToArray(), false, false);
            }
        } else {
            SkinMeshInfo smi = _skmrInfos[0];
            mesh = smi.mesh;
            materials = smi.materials;
            AddBoneTo(smi, bones);
            boneTransform = bones.ToArray();
        }

        SkinnedMeshRenderer oldSmr = _skeleton.GetComponent<SkinnedMeshRenderer>();
        if (oldSmr != null)
            GameObject.DestroyImmediate(oldSmr);
        SkinnedMeshRenderer smr = _skeleton.GetComponent<SkinnedMeshRenderer>();
        if (smr == null) {
            smr = _skeleton.AddComponent<SkinnedMeshRenderer>();
        }
        // Keeps the renderer's bounds updated every frame, so it is not culled while animated off
        // its original bounds.
        smr.updateWhenOffscreen = true;
        smr.bones = boneTransform;
        smr.sharedMesh = mesh;
        if (combine && size > 1) {
            smr.material = material;
            for (int i = 0; i < combineInstances.Count; i++) {
                CombineInstance ci = combineInstances[i];
                ci.mesh.uv = uvsOrigin[i];
            }
            material = null;
        } else {
            smr.materials = materials;
        }
    }

    private void AddMeshTo(SkinMeshInfo sm, List<CombineInstance> combineInstances) {
        CombineInstance ci = new CombineInstance();
        ci.mesh = sm.mesh;
        combineInstances.Add(ci);
    }

    private void AddBoneTo(SkinMeshInfo sm, List<Transform> bones) {
        string[] bonesNanme = sm.bonesName;
        for(int i = 0, length = bonesNanme.Length; i < length; i++) {
            int j = 0;
            for (j = 0; j < _allChildTs.Length; j++) {
                // The first transform with a matching name is used; a name with no match adds
                // nothing.
                if (bonesNanme[i].Equals(_allChildTs[j].name)) {
                    bones.Add(_allChildTs[j]);
                    break;
                }
            }
        }
    }
}
