/*
 * Builds and reskins character models from role data. Building spawns the body prefab from the
 * object pool, attaches a skeleton helper, then loads the part prefab for each equipped slot
 * numbered 1 to 5. A shared counter is compared against the number of equipped slots to tell when
 * every load has reported back. Only then are meshes generated, an animation started and the
 * caller's callback run. The equipment-change methods load parts straight from the resource
 * manager and expect the target to already carry the skeleton helper.
 */
using System;
using System.Collections.Generic;
using Common.SecurityUtil.Pool;
using Common.SecurityUtil;
using Core;
using static MecanimBehaviour;
using ResourceLoader;
using UnityEngine;
using System.Text;
/// <summary>
/// 玩家皮肤工具
/// </summary>
public class PlayerSkinManager
{
    private static StringBuilder m_sb = new StringBuilder();
    private static Dictionary<string, GameObject> CacheClothesDic = new Dictionary<string, GameObject>();
    public PlayerSkinManager()
    {
    }

    /// <summary>
    /// 实例化角色模型
    /// </summary>
    public static void InstanceRoleModel(COMMON.Surface surface,
        Action<GameObject> callback,
        GameObject parent = null,
        AnimationKey animationKey = AnimationKey.Idle,
        bool combine = true)
    {
        // The Surface is wrapped in a fresh RoleData, whose update may rewrite the Surface's job
        // and clothing ids to defaults.
        var roleData = RoleData.New();
        roleData.UpdateWithSurface(surface);
        InstanceRoleModel(roleData, callback, parent, animationKey, combine);
    }

    /// <summary>
    /// 实例化角色
    /// </summary>
    public static void InstanceRoleModel(RoleData roleData,
        Action<GameObject> callback,
        GameObject parent = null,
        AnimationKey animationKey = AnimationKey.Idle,
        bool combine = true)
    {
        var resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
        GameObjPool.Spawn(roleData.prefabRootStr, roleData.abName, delegate (GameObject go){

            // Recycled pool instances come back deactivated, so the body is activated before use.
            go.SetActive(true);
            SkeletonAvatar tool = go.GetComponent<SkeletonAvatar>();
            if (tool == null)
            {
                tool = go.AddComponent<SkeletonAvatar>();
            }
            tool.SetSkeleton(go);
            int initCount=0;
            // Completion threshold. If no slot from 1 to 5 is equipped, no load starts and the
            // callback is never invoked.
            int expectCount = CountEquippedSlots(roleData);
            for (int i = 1; i < 6; i++)
            {
                ClothesBean bean;
                if (roleData.equipDic.TryGetValue((EquipType)i, out bean))
                {
                    // Copies the loop variable because the for variable is shared across
                    // iterations; otherwise the callback would read its value after the loop,
                    // which is 6.
                    var slot = i;
                    var abResId = roleData.sex == SexEnum.Girl ? bean.ModelGirl : bean.ModelBoy;

                    //首先加载常规文件
                    var modelStr = roleData.sex == SexEnum.Girl ? bean.AbModelGirl : bean.AbModelBoy;
                    // Parts go through the pool's prefab cache, so repeated builds reuse prefabs
                    // that are already loaded.
                    GameObjPool.GOLoader.LoadGo(abResId, modelStr, delegate (GameObject prefabUnit){
                        // Counts completed loads; the slot name comes from the requested slot.
                        initCount++;
                        // A failed part still counts toward completion, so one missing prefab does
                        // not stall the build; the model is generated without that part.
                        if (prefabUnit==null)
                        {
                            Debug.LogError("加载身体部件失败-->"+ abResId);
                        }
                        else
                        {
                            tool.ChangeSkinnedMesh(((EquipType)slot).ToString(), prefabUnit, false, true);
                        }
                        // Finishing once every equipped slot has completed loading.
                        if (initCount >= expectCount)
                        {
                            tool.Generate(combine);
                            MecanimBehaviour mecanim = go.GetComponent<MecanimBehaviour>();
                            if (mecanim == null)
                            {
                                mecanim = go.AddComponent<MecanimBehaviour>();
                            }
                            mecanim.PlayAnimation(animationKey, true, 1, false);
                            if (callback != null)
                            {
                                callback(go);
                            }
                        }
                    });
                }
            }
        });
    }

    /// <summary>
    /// 更换角色装备
    /// </summary>
    /// <param name="surface">服务端穿戴的装备信息</param>
    /// <param name="targetObj">换装目标游戏对象</param>
    /// <param name="combine">是否合并mesh</param>
    public static void ChangeEquipment(COMMON.Surface surface, GameObject targetObj, bool combine = true)
    {
        var roleData = RoleData.New();
        roleData.UpdateWithSurface(surface);
        ChangeEquipment(roleData, targetObj, combine);
    }

    /// <summary>
    /// 更换单个装备部位
    /// </summary>
    /// <param name="roleData">角色数据</param>
    /// <param name="type">换装装备位点</param>
    /// <param name="root">换装目标对象</param>
    public static void ChangeEquipment(RoleData roleData, EquipType type, GameObject root, bool combine = true)
    {
        ClothesBean bean;
        if (roleData.equipDic.TryGetValue(type, out bean))
        {
            //首先加载常规文件
            var pathStr = roleData.sex == SexEnum.Girl ? bean.ModelGirl : bean.ModelBoy;
            // The suffix is added here because this path calls the resource manager directly
            // rather than the pool loader, so nothing is cached.
            pathStr = Common.Utils.GetAssetName(pathStr, AssetSuffixEnum.prefab);
            var modelStr = roleData.sex == SexEnum.Girl ? bean.AbModelGirl : bean.AbModelBoy;

            var resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resourceMgr.LoadAssetAsync<GameObject>(pathStr, modelStr, (prefabUnit) =>
            {
                if (prefabUnit == null)
                {
                    return;
                }
                // Assumes root already has SkeletonAvatar, as a model built by InstanceRoleModel
                // does.
                SkeletonAvatar tool = root.GetComponent<SkeletonAvatar>();
                tool.ChangeSkinnedMesh(type.ToString(), prefabUnit, true, combine);
                // Generate always gets true here; the combine argument reaches only
                // ChangeSkinnedMesh.
                tool.Generate(true);
            });
        }
    }

    /// <summary>
    /// The number of slots 1 to 5 (as EquipType values) that hold an item.
    /// </summary>
    private static int CountEquippedSlots(RoleData roleData)
    {
        // The result is the completion threshold that both building and the full equipment change
        // compare their load counters against.
        int count = 0;
        for (int k = 1; k < 6; k++)
        {
            if (roleData.equipDic.ContainsKey((EquipType)k)) count++;
        }
        return count;
    }

    /// <summary>
    /// 更换整套装备
    /// </summary>
    /// <param name="roleData">角色数据</param>
    /// <param name="root">换装目标对象</param>
    public static void ChangeEquipment(RoleData roleData, GameObject root, bool combine = true)
    {
        var temp = 0;
        var expectCount = CountEquippedSlots(roleData);
        // Results are gathered per slot so all parts are applied together in slot order, whatever
        // order the loads finish in.
        var objDic = new Dictionary<int, GameObject>();
        List<UnityEngine.Object> prefabObjects = new List<UnityEngine.Object>();
        for (int i = 1; i < 6; i++)
        {
            var type = i;
            ClothesBean bean;
            if (roleData.equipDic.TryGetValue((EquipType)i, out bean))
            {
                //首先加载常规文件
                var pathStr = roleData.sex == SexEnum.Girl ? bean.ModelGirl : bean.ModelBoy;
                pathStr = Common.Utils.GetAssetName(pathStr, AssetSuffixEnum.prefab);
                var modelStr = roleData.sex == SexEnum.Girl ? bean.AbModelGirl : bean.AbModelBoy;
                
                var resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
                resourceMgr.LoadAssetAsync<GameObject>(pathStr, modelStr, (prefabUnit) =>
                {
                    temp++;
                    // A null result is still stored and counted; it is skipped when the parts are
                    // applied.
                    objDic[type] = prefabUnit;
                    // Applied once every equipped slot has completed loading.
                    if (temp == expectCount)
                    {
                        // Example: with five equipped slots finishing in the order 3, 1, 5, 2, 4,
                        // nothing is applied until the fifth callback; then slots 1 to 5 are
                        // swapped in order and the mesh is generated once.
                        SkeletonAvatar tool = root.GetComponent<SkeletonAvatar>();
                        for (int j = 1; j < 6; j++)
                        {                            
                            GameObject part;
                            if (objDic.TryGetValue(j, out part) && part != null)
                            {
                                tool.ChangeSkinnedMesh(((EquipType)j).ToString(), part, true, combine);
                            }
                        }
                        tool.Generate(true);
                    }
                });
            }
        }
    }
}
