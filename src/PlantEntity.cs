/*
 * Binds a plant entity to a node that already exists in the scene, found under ParentRoot by the
 * RouteID in staticPlantConfig. CreateModel renames that node, looks up its centerpoint child,
 * attaches an ActorPlant and fires CreateFinishCallback. m_initFinish is false while binding runs
 * and stays false if the node is missing, so OnUpdate returns early. Other helpers check distance
 * to the player's entity, camera visibility and handbook study state, and can swap Mobile/Diffuse
 * materials to Unlit/Texture.
 */
using UnityEngine;

public class PlantEntity : Entity.EntityParent
{
    /// <summary>
    /// 初始化是否完成
    /// </summary>
    protected bool m_initFinish = true;
    /// <summary>
    /// 出生时候的位置(是一个植物移动和左褐飞行地图职位目标点叠加生成出来的)
    /// </summary>
    public Vector3 PlantBronPos { get; set; }

    /// <summary>
    /// 植物的父节点
    /// </summary>
    public Transform ParentRoot { get; set; }

    /// <summary>
    /// 静态植物信息
    /// </summary>
    public StaticSchoolBean staticPlantConfig { get; set; }

    public override bool IsNearMyselfPlayer()
    {
        MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
        Vector3 vector3 = this.Transform.position - myselfEntity.Transform.position;
        // The check is inclusive: a plant exactly 3 units away with Scope 3 counts as near.
        if (vector3.magnitude <= this.config.Scope)
            return true;

        return false;
    }

    public override bool IsInView()
    {
        if (Camera.main == null) return false;

        //方向
        Transform playerT = Camera.main.transform;
        Vector3 p = Camera.main.WorldToViewportPoint(this.Transform.position);
        Vector3 dir = (this.Transform.position - playerT.position).normalized;

        // The viewport bounds alone can accept points behind the camera, so the dot product must
        // also be positive, which holds only when the plant lies in front of the camera.
        float dot = Vector3.Dot(playerT.forward, dir);
        if (dot > 0 && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 是否可以互动
    /// </summary>
    public bool IsDontCanPlay()
    {
        return this.config.PlayMode == 0;
    }


    /// <summary>
    /// 是否完成学习
    /// </summary>
    public bool IsFinishStudy()
    {
        proxy.HandbookProxy proxy = Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.HandbookProxy>();
        return proxy.IsFinishStudy(this.config.ID);
    }

    public override void CreateModel()
    {
        this.__InitPlantModelAsyncNew();
    }


    private void __InitPlantModelAsyncNew()
    {
        // Cleared before binding so that OnUpdate skips work until the node is found and bound.
        this.m_initFinish = false;
        this.AbName = this.config.Abname;
        this.ModelName = global::Common.Utils.GetAssetName(this.config.Model, AssetSuffixEnum.prefab);
        //找到植的GameObject父节点
        Transform root = this.ParentRoot.Find(this.staticPlantConfig.RouteID);
        if (root != null)
        {
            //告诉植物实体这个地方是植物节点
            GameObject go = root.gameObject;
            // The name joins model, UUID and config ID with "--", for example Kelp--12--305.
            go.name = config.Model + "--" + UUID + "--" + config.ID;

            this.Transform = go.transform;
            this.GameObject = go;

            Transform centerpoint = go.transform.Find("centerpoint");
            if (centerpoint == null)
            {
                Debug.LogError("未找到中心点!" + go.name);
            }
            // Assigned even when the child is missing, so CenterPointTrans can be null after the
            // error is logged.
            this.CenterPointTrans = centerpoint;

            ActorPlant actor = this.GameObject.AddComponent<ActorPlant>();
            actor.theEntity = this;
            this.Actor = actor;

            if (this.CreateFinishCallback != null)
            {
                this.CreateFinishCallback(this.UUID, this);
            }

            this.m_initFinish = true;
        }
        else
        {
            Debug.LogError(this.staticPlantConfig.RouteID + " 场景中未找到该对象！或者表中重复了！");
        }
    }

    public override void OnUpdate(float deltaTime)
    {
        if (!m_initFinish) return;
    }

    public override void ReleaseModel()
    {
        base.ReleaseModel();
    }

    /// <summary>
    /// 切shader
    /// </summary>
    /// <param name="go"></param>
    public void ChangeMatShader(GameObject go)
    {
        Shader shader = Shader.Find("Unlit/Texture");
        MeshRenderer[] meshRenderers = go.GetComponentsInChildren<MeshRenderer>();
        foreach (Renderer ren in meshRenderers)
        {
            // Reading material gives this renderer its own material instance, so only this
            // object's renderers are changed.
            if (ren.material.shader.name.Equals("Mobile/Diffuse"))
            {
                ren.material.shader = shader;
            }
        }

        // SkinnedMeshRenderer is not a MeshRenderer, so the first pass misses it and it needs this
        // second pass.
        SkinnedMeshRenderer[] skinnedMeshRenderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (Renderer ren in skinnedMeshRenderers)
        {
            if (ren.material.shader.name.Equals("Mobile/Diffuse"))
            {
                ren.material.shader = shader;
            }
        }
    }
}
