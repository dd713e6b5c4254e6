/*
 * A knowledge marker in the ocean scene that turns to face the same way as the ocean camera and
 * opens the knowledge-loading flow when clicked or when a collider enters it. ClickKnowledge is
 * reached from InputController's raycast or from OnTriggerEnter. It marks loading in OceanProxy
 * and stops the player. It then either shows a parent-check panel, or hides this object on a timer
 * and shows KnowledgeLoadPanel. Init must set the camera before LateUpdate aligns the object.
 */
using Common;
using UnityEngine;
using proxy;
using Core;
using UI;
using UnityEngine.Events;

/// <summary>
/// 知识地图的筛子
/// </summary>
public class KnowledgeItem : MonoBehaviour
{
    /// <summary>
    /// Timer id from TimerHeap.AddTimer, with 0 meaning none. OnDestroy deletes a pending timer so
    /// its callback does not reactivate a destroyed object.
    /// </summary>
    uint m_resetTimer;

    GameObject m_cameraGo;

    private void LateUpdate()
    {
        if (m_cameraGo != null)
        {
            // Copies the camera's forward in LateUpdate, after the frame's movement, so the item
            // faces along the camera's view direction.
            transform.forward = m_cameraGo.transform.forward;
        }
    }

    public void Init()
    {
        m_cameraGo = OceanWorldManager.GetInstance().GetOceanCamera();
    }

    public void ClickKnowledge()
    {
        Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsLoadingKnowledge = true;

        OceanWorldManager.GetInstance().MyselfEntity.StopMoveImmediately();

        var role = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
        var purchaseProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
        var nextKnowledgeID = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<KnowledgeProxy>().GetCurKnowledgeID();
        // IDs above 5 need at least Vip. For example, ID 6 for a non-VIP opens ParentCheckPanel
        // with a callback that opens ShopPanel, then returns before hiding; IsLoadingKnowledge
        // stays true on this path.
        if (nextKnowledgeID > 5 && purchaseProxy.CurVipType < VipType.Vip)
        {
            UnityAction cb = delegate
            {
                UIData uData = new UIData();
                Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, uData);
            };
            UIData data = new UIData();
            data.data = new object[] { 82, cb };
            Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, data);
            return;
        }

        var globalBean = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(60001);//重置模型加载状态
        gameObject.SetActive(false);
        // Value1 is multiplied by 10000 and cast to uint before being passed as the delay; a
        // Value1 of 3 gives 30000.
        m_resetTimer = TimerHeap.AddTimer((uint)(globalBean.Value1 * 10000), 0, () => { gameObject.SetActive(true); });
        UIData mData = new UIData();
        // These panels are listed for hiding while KnowledgeLoadPanel shows.
        mData.needHidePanelList.Add(PanelType.OceanPanel);
        mData.needHidePanelList.Add(PanelType.JoinRacePanel);
        mData.needHidePanelList.Add(PanelType.ShopPanel);
        Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.KnowledgeLoadPanel, mData);
    }

    private void OnDestroy()
    {
        if (m_resetTimer > 0)
        {
            TimerHeap.DelTimer(m_resetTimer);
            m_resetTimer = 0;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Triggers count only while OceanPanel is the TV top panel and OceanProxy allows
        // triggering.
        if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.OceanPanel || !Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsCanTrigger)
        {
            return;
        }

        if (OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == AnimatorParameter.Transform
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == AnimatorParameter.TransitionForTransform
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == AnimatorParameter.Fly
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == AnimatorParameter.Drive
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == AnimatorParameter.FLOAT
            || OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == AnimatorParameter.RotateWatchTarget)
        {
            return;
        }
        var knowledgeProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<KnowledgeProxy>();
        // Blocked while the cooldown is positive or while MaxDailyTime has reached Value1 of
        // config entry 60004.
        if (knowledgeProxy.CdTime > 0f || knowledgeProxy.MaxDailyTime >= ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(60004).Value1)
        {
            return;
        }

        ClickKnowledge();
    }
}
