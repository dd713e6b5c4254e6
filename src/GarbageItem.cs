/*
 * Provides a collectible garbage object in the ocean scene. Init stores the id, loads the matching
 * model asynchronously as a child, and caches the ocean camera so LateUpdate can keep the object
 * facing the camera's forward direction. Entering its trigger collects it, but only on the ocean
 * panel, when the ocean proxy allows triggers, and when the own entity is not in one of the listed
 * motion states. Collection is capped by a config count: under the cap the object hides, a
 * reactivation timer starts and a server request is sent. The CollectGarbage event is raised in
 * either case.
 */
using Common;
using Core;
using Common.SecurityUtil.Pool;
using ExcelParser;
using ResourceLoader;
using proxy;
using System.Collections.Generic;
using UI;
using UnityEngine;

public class GarbageItem : MonoBehaviour
{
    public int garbageId = 0;
    GameObject m_cameraGo;
    /// <summary>
    /// Holds the id of the pending reactivation timer, or 0 when none; OnDestroy uses it to cancel
    /// the timer.
    /// </summary>
    uint m_resetTimer = 0;

    public GarbageItem()
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    void LateUpdate()
    {
        // m_cameraGo stays null until Init runs, so the object does not rotate before then.
        if (m_cameraGo != null)
        {
            this.transform.forward = m_cameraGo.transform.forward;
        }

    }

    public void Init(int id)
    {
        garbageId = id;
        LoadGarbageModel();
        m_cameraGo = OceanWorldManager.GetInstance().GetOceanCamera();
    }

    public void ClickGarbage()
    {
        DataStatisticsManager.SetPointData("bw_rubbish_pickup_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
        DataStatisticsManager.SetPointData("bw_rubbish_pickup_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
        GarbageProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GarbageProxy>();
        GlobalconfigBean productInfo = DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40009);
        // Collects only while the proxy's garbage list holds fewer entries than the configured
        // cap. At or over the cap, only the CollectGarbage event is raised and the object stays
        // visible.
        if (proxy.garbageList.Count < productInfo.Value1)
        {
            GlobalconfigBean productResetTime = DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40008);
            this.gameObject.SetActive(false);
            // The reactivation delay is the config value cast to uint and multiplied by 10000.
            m_resetTimer = TimerHeap.AddTimer((uint)productResetTime.Value1 * 10000, 0, delegate()
            {
                this.gameObject.SetActive(true);
            });
            proxy.AddGarbageRequest(new List<int>() { this.garbageId });
            EventDispatcher.TriggerEvent<GarbageItem>("CollectGarbage", this);
        }
        else
        {
            EventDispatcher.TriggerEvent<GarbageItem>("CollectGarbage", this);
        }
    }

    void OnDestroy()
    {
        // Cancelling the timer prevents its callback from reactivating an object that has been
        // destroyed.
        if (m_resetTimer > 0)
        {
            TimerHeap.DelTimer(m_resetTimer);
            m_resetTimer = 0;
        }
    }

    void LoadGarbageModel()
    {
        string name = "Rubbish" + garbageId;
        ResourceManagerNew resManager = TSingleton<ResourceManagerNew>.GetInstance();
        // The model is instantiated under this object with a reset local transform, so it sits
        // exactly at the garbage item's position.
        GameObjPool.GOLoader.LoadGo(name, "maps_tropic01_effect_rubbish" + garbageId, delegate (GameObject prefab)
         {
             GameObject go = GameObject.Instantiate(prefab);
             go.transform.SetParent(this.transform);
             go.transform.localPosition = Vector3.zero;
             go.transform.localScale = Vector3.one;
             go.transform.localEulerAngles = Vector3.zero;
         });
    }

    private void OnTriggerEnter(Collider other)
    {
        // The trigger is ignored unless the ocean panel is the top panel and the ocean proxy
        // currently allows triggers.
        if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.OceanPanel)
            return;
        if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsCanTrigger)
        {
            return;
        }
        if (OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == "Transform"
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == "TransitionForTransform"
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == "Fly"
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == "Drive"
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == "FLOAT"
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == "RotateWatchTarget")
        {
            return;
        }
        ClickGarbage();
    }

}
