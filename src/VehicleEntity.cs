/*
 * Turns an object that already exists in the scene into a vehicle entity, rather than loading a
 * model. CreateModel finds the child of ParentRoot named by the school config's RouteID, binds its
 * transform, center point and an ActorVehicle component, then fires CreateFinishCallback.
 * m_initFinish is false while binding and stays false if the object is not found.
 */
using Common;
using UnityEngine;

public class VehicleEntity : Entity.EntityParent
{
    protected bool m_initFinish = true;
    public Vector3 VehicleBronPos { get; set; }

    public Transform ParentRoot { get; set; }

    public VehicleBaseBean vehicleBeanConfig { get; set; }

    public VehicleSchoolBean vehicleShoolConfig { get; set; }

    /// <summary>
    /// True when the distance to the local player's entity is at most the config's Scope.
    /// </summary>
    public override bool IsNearMyselfPlayer()
    {
        var playerEn = OceanWorldManager.GetInstance().MyselfEntity;
        if ((Transform.position - playerEn.Transform.position).magnitude <= this.vehicleBeanConfig.Scope)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Points behind the camera can still project into the 0..1 viewport range, so a dot product of
    /// zero or less also counts as out of view; an object straight behind gives -1.
    /// </summary>
    public override bool IsInView()
    {
        if (Camera.main == null) return false;
        var forward = Camera.main.transform.forward;
        var viewportPoint = (Vector2) Camera.main.WorldToViewportPoint(this.Transform.position);
        var normalized = (Transform.position - Camera.main.transform.position).normalized;
        float dot = Vector3.Dot(forward, normalized);
        if ((dot <= 0f) || (viewportPoint.x < 0f) || (viewportPoint.x > 1f) || (viewportPoint.y < 0f) || (viewportPoint.y > 1f))
        {
            return false;
        }
        return true;
    }

    public bool IsDontCanPlay()
    {
        return false;
    }

    public override void CreateModel()
    {
        __InitVehicleModelAsyncNew();
    }

    private void __InitVehicleModelAsyncNew()
    {
        m_initFinish = false;
        this.AbName = this.vehicleBeanConfig.ABName;
        this.ModelName = Utils.GetAssetName(this.vehicleBeanConfig.Model, AssetSuffixEnum.prefab);

        // If no child matches RouteID, an error is logged and nothing is bound.
        Transform objTrans = ParentRoot.Find(vehicleShoolConfig.RouteID);
        if (objTrans != null)
        {
            GameObject tempGo = objTrans.gameObject;
            // The object is renamed as Model--UUID--ID.
            tempGo.name = this.vehicleBeanConfig.Model + "--" + this.UUID + "--" + this.vehicleBeanConfig.ID;
            Transform = tempGo.transform;
            GameObject = tempGo;

            Transform cgTrans = tempGo.transform.Find("centerpoint");
            if (cgTrans == null)
            {
                UnityEngine.Debug.LogError("未找到中心点!" + tempGo.name);
            }
            // CenterPointTrans is assigned even when null, after logging the error.
            CenterPointTrans = cgTrans;

            ActorVehicle ea = GameObject.AddComponent<ActorVehicle>();
            ea.theEntity = this;
            Actor = ea;

            if (this.CreateFinishCallback != null)
            {
                this.CreateFinishCallback(this.UUID, this);
            }
            m_initFinish = true;
        }
        else
        {
            UnityEngine.Debug.LogError(this.vehicleShoolConfig.RouteID + " 场景中未找到该对象！或者表中重复了！");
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
}
