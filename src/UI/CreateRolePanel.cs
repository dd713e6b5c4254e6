/*
 * Drives the role-creation screen. On Show, two models load and walk onto a sex-selection view,
 * and the sex buttons only respond once the boy's walk ends. Choosing a sex builds that sex's
 * panel model once and fills both clothing grids from the CreateRoleMgr and ClothesMgr tables.
 * Selections arriving as UIMsgSelectRoleEquip events go to OnSelectRoleEquip, which writes the
 * choice into the shared m_roleData and reskins the model. Confirming locks the button and asks
 * for a random name; the name reply completes m_roleData and sends the create-role request, and
 * the back button or the UIMsgResetSelectRole event unlocks confirming again.
 */
using Common;
using Core;
using DG.Tweening;
using ExcelParser;
using proxy;
using ResourceLoader;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class CreateRolePanel : UIBase
    {
        /// <summary>
        /// Event name whose int payload is an index into m_allEquipShowList; AddNotify routes it to
        /// OnSelectRoleEquip.
        /// </summary>
        public const string UIMsgSelectRoleEquip = "UIMsgSelectRoleEquip";

        /// <summary>
        /// Event name with no payload; AddNotify routes it to __OnResetSelectCreateRole, which
        /// unlocks the confirm button.
        /// </summary>
        public const string UIMsgResetSelectRole = "UIMsgResetSelectRole";

        private GameObject m_selectSexPanel;

        private GameObject m_selectGirlPanel;

        private GameObject m_selectBoyPanel;

        private GameObject m_girlEquipMode;

        private GameObject m_boyEquipMode;

        private GameObject m_boyEquipContent;

        private GameObject m_boyChest;

        private GameObject m_girlEquipContent;

        private GameObject m_girlModePoint;

        private GameObject m_girlChest;

        /// <summary>
        /// Girl model shown in the girl panel. It is built on the first girl-button press and kept
        /// afterwards; drag rotation and equipment changes act on it.
        /// </summary>
        private GameObject m_girlModelObj;

        /// <summary>
        /// Boy model shown in the boy panel, built and used the same way as the girl one.
        /// </summary>
        private GameObject m_boyModelObj;

        private Transform m_girlModelPoint;

        private Transform m_boyModelPoint;

        private Transform m_selectGirlPoint;

        private Transform m_selectBoyPoint;

        /// <summary>
        /// Girl model that walks in on the sex-selection screen. It is created by each
        /// __InitUIModelPanel call and destroyed explicitly in Destroy.
        /// </summary>
        private GameObject m_girlModel;

        private GameObject m_boyModel;

        /// <summary>
        /// Choices for the role being created. The sex buttons and equipment selection fill it, and
        /// it is sent with the create request; the back button replaces it with a fresh RoleData.
        /// </summary>
        private RoleData m_roleData;

        /// <summary>
        /// Clothes entries shown in both grids; a grid item's index is its position in this list.
        /// </summary>
        private List<ClothesBean> m_allEquipShowList = new List<ClothesBean>();

        /// <summary>
        /// Index of the last handled selection; OnSelectRoleEquip ignores a call carrying the same
        /// index.
        /// </summary>
        private int m_lastIndex;

        /// <summary>
        /// Stays false until the boy's walk-in finishes, so the sex buttons do nothing while the
        /// opening walk plays.
        /// </summary>
        private bool m_canChoose;

        /// <summary>
        /// Grid items in creation order, so list position equals the index in m_allEquipShowList.
        /// UpdateEquipContent walks this list to set the highlight.
        /// </summary>
        private List<CreateRolePanelEquipItem> m_boyEquipItemList = new List<CreateRolePanelEquipItem>();

        private List<CreateRolePanelEquipItem> m_girlEquipItemList = new List<CreateRolePanelEquipItem>();

        /// <summary>
        /// Grid objects keyed by clothes ID; a non-empty map marks that grid as already built.
        /// </summary>
        private Dictionary<int, GameObject> m_boyEquipDic = new Dictionary<int, GameObject>();

        private Dictionary<int, GameObject> m_girlEquipDic = new Dictionary<int, GameObject>();

        /// <summary>
        /// X offset of the walk-in models from their points. InitOffset replaces the initial 0.8
        /// with a value fitted to the screen aspect.
        /// </summary>
        private Vector3 m_offsetVec = new Vector3(0.8f, 0f, 0f);

        /// <summary>
        /// Guards the confirm button. The first press clears it, and only the back button or the
        /// reset event sets it again, so one name request is in flight at a time.
        /// </summary>
        private bool m_canClick = true;

        public CreateRolePanel()
            : base()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_createrolepanel";
            AssetName = "CreateRolePanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            // Records the open event with the statistics and guide trackers before any UI lookup.
            DataStatisticsManager.SetPointData("OpenCreateRole", PointDataType.Guide, InterfaceType.PayInterface);
            
            YouMengManager.SetGuideData("OpenCreateRole");

            // Fresh role data; __InitUIModelPanel later writes the sex and model fields into it.
            m_roleData = RoleData.New();

            // Every lookup below is a path under the panel root. A missing child makes Find return
            // null and the .gameObject access throw NullReferenceException, so the prefab
            // hierarchy must match these paths.
            m_selectSexPanel = Transform.Find("SelectSexPanel").gameObject;
            m_selectGirlPanel = Transform.Find("GirlPanel").gameObject;
            m_selectBoyPanel = Transform.Find("BoyPanel").gameObject;
            m_girlEquipMode = Transform.Find("GirlPanel/GirlChest/GirlEquipContent/GirlEquipMode").gameObject;
            m_boyEquipMode = Transform.Find("BoyPanel/BoyChest/BoyEquipContent/BoyEquipMode").gameObject;
            m_boyEquipContent = Transform.Find("BoyPanel/BoyChest/BoyEquipContent").gameObject;
            m_girlEquipContent = Transform.Find("GirlPanel/GirlChest/GirlEquipContent").gameObject;
            m_boyChest = Transform.Find("BoyPanel/BoyChest").gameObject;
            m_girlChest = Transform.Find("GirlPanel/GirlChest").gameObject;
            m_selectGirlPoint = Transform.Find("SelectSexPanel/Camera/GirlPoint");
            m_selectBoyPoint = Transform.Find("SelectSexPanel/Camera/BoyPoint");
            m_girlModelPoint = Transform.Find("GirlPanel/Camera/GirlPoint");
            m_boyModelPoint = Transform.Find("BoyPanel/Camera/BoyPoint");


            // Both confirm buttons share OnClickSureBtn and both back buttons share
            // OnClickBackBtn. The sex used later comes from m_roleData, not from which button was
            // pressed.
            this.SetChildClick("SelectSexPanel/MenBtn", OnClickBoyBtn);
            this.SetChildClick("SelectSexPanel/WomenBtn", OnClickGirlBtn);
            this.SetChildClick("GirlPanel/GirlChest/GirlSureBtn", OnClickSureBtn);
            this.SetChildClick("BoyPanel/BoyChest/BoySureBtn", OnClickSureBtn);
            this.SetChildClick("GirlPanel/GirlBackBtn", OnClickBackBtn);
            this.SetChildClick("BoyPanel/BoyBackBtn", OnClickBackBtn);
            // Dragging over each rotate area turns that panel's model; see OnDragGirlModel.
            EventTriggerListener.Get(Transform.Find("GirlPanel/Rotate/RotateObj").gameObject).onDrag = OnDragGirlModel;
            EventTriggerListener.Get(Transform.Find("BoyPanel/Rotate/RotateObj").gameObject).onDrag = OnDragBoyModel;

            // Only the sex-selection screen starts visible. The item templates stay inactive
            // because InitEquipContent clones them and activates each clone.
            m_selectBoyPanel.SetActive(false);
            m_selectGirlPanel.SetActive(false);
            m_boyEquipMode.SetActive(false);
            m_girlEquipMode.SetActive(false);

            // Each CreateRoleMgr entry's ID is looked up in ClothesMgr, so the order of both grids
            // follows the enumeration order of idDataDic.
            Dictionary<object, IDataBean> tempDatas = DataMgrBase<CreateRoleMgr>.instance.idDataDic;
            foreach (var tempData in tempDatas)
            {
                CreateRoleBean tempBean = tempData.Value as CreateRoleBean;
                m_allEquipShowList.Add(DataMgrBase<ClothesMgr>.instance.GetDataById(tempBean.ID));
            }
            // Runs last so that m_offsetVec is set before Show places the walk-in models.
            InitOffset();
        }

        /// <summary>
        /// Maps the screen aspect to the x offset of the walk-in models. The offset is linear from
        /// 0.8 at 4:3 to 1.7 at 13:6, fixed at 1.7 from 13:6 up, and 0 below 4:3. For 16:9 (1.778)
        /// the result is 1.7 − 0.9 × (2.167 − 1.778) / 0.833 ≈ 1.28.
        /// </summary>
        private void InitOffset()
        {
            var curAspect = ((float)Screen.width) / Screen.height;

            var aspect1 = 4.0f / 3;
            var aspect2 = 13.0f / 6;

            var dAspect = aspect2 - aspect1;
            var dOffsetX1 = 0.8f;
            var dOffsetX2 = 1.7f;

            var dOffsetX = dOffsetX2 - dOffsetX1;

            var offsetX = 0.0f;

            if(curAspect >= aspect1 && curAspect < aspect2)
            {
                // At curAspect equal to aspect1 the fraction is 1 and the result is exactly 0.8;
                // as curAspect nears aspect2 the result approaches 1.7, meeting the branch below.
                offsetX = dOffsetX2 - dOffsetX * (aspect2 - curAspect) / dAspect;
            }
            else if(curAspect >= aspect2)
            {
                offsetX = 1.7f;
            }

            // Below 4:3 neither branch runs, so the offset is 0 and both walk-in models start on
            // their points.
            m_offsetVec = new Vector3(offsetX, 0, 0);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // The anti-panel is disabled while this screen is shown and enabled again when it is
            // destroyed.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>().CanOpenAntiPanel = false;

            // Starts the walk-in on every Show; m_canChoose is set only when the boy's walk
            // finishes.
            __InitUIModelPanel();
        }

        public override void Destroy()
        {
            // Both the manager and the proxy are checked before the flag cleared in Show is
            // restored.
            if (TSingleton<ProxyManager>.GetInstance() != null &&
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>() != null)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>().CanOpenAntiPanel = true;
            }

            // The walk-in models are destroyed explicitly. The panel models are parented under
            // points inside GirlPanel and BoyPanel, so they go with those roots below.
            if (m_girlModel != null)
            {
                GameObject.DestroyImmediate(m_girlModel);
                m_girlModel = null;
            }

            if (m_boyModel != null)
            {
                GameObject.DestroyImmediate(m_boyModel);
                m_boyModel = null;
            }

            if (m_selectSexPanel != null)
            {
                GameObject.DestroyImmediate(m_selectSexPanel);
            }
            if (m_selectGirlPanel != null)
            {
                GameObject.DestroyImmediate(m_selectGirlPanel);
            }
            if (m_selectBoyPanel != null)
            {
                GameObject.DestroyImmediate(m_selectBoyPanel);
            }            
            // Lists and maps are cleared and set to null here, so no method that reads them may
            // run after Destroy.
            if(m_allEquipShowList != null)
            {
                m_allEquipShowList.Clear();
                m_allEquipShowList = null;
            }
            if(m_boyEquipItemList != null)
            {
                m_boyEquipItemList.Clear();
                m_boyEquipItemList = null;
            }
            if (m_girlEquipItemList != null)
            {
                m_girlEquipItemList.Clear();
                m_girlEquipItemList = null;
            }
            if(m_boyEquipDic != null)
            {
                m_boyEquipDic.Clear();
                m_boyEquipDic = null;
            }
            if (m_girlEquipDic != null)
            {
                m_girlEquipDic.Clear();
                m_girlEquipDic = null;
            }

            base.Destroy();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            // These listeners must match RemoveNotify; the same method groups are passed to both.
            EventDispatcher.AddEventListener<int>(UIMsgSelectRoleEquip, OnSelectRoleEquip);
            // The random-name reply is the second step of confirming: OnClickSureBtn asks for a
            // name, and this handler sends the create request.
            EventDispatcher.AddEventListener<string>("LoginEventType.RandomNameResponse", OnRandomNameResponse);

            EventDispatcher.AddEventListener(UIMsgResetSelectRole, __OnResetSelectCreateRole);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>(UIMsgSelectRoleEquip, OnSelectRoleEquip);
            EventDispatcher.RemoveEventListener<string>("LoginEventType.RandomNameResponse", OnRandomNameResponse);
            EventDispatcher.RemoveEventListener(UIMsgResetSelectRole, __OnResetSelectCreateRole);
        }

        /// <summary>
        /// 选择角色装备
        /// </summary>
        public void OnSelectRoleEquip(int index)
        {
            // A repeat of the index already handled is ignored, so reselecting the same item
            // neither re-highlights nor reskins.
            if (m_lastIndex == index)
            {
                return;
            }

            m_lastIndex = index;

            // The highlight changes first, in the grid of the sex currently held in m_roleData.
            UpdateEquipContent(index);
            // Type codes 1 to 5 select the hair, face, cloth/chest, trousers/pants and shoes/feet
            // slots. The surface ID is always written for a known type, but equipDic is only
            // overwritten when it already holds that slot; a missing slot is never added. Any
            // other Type changes no data but still reaches ChangeEquipment below.
            if (m_allEquipShowList[index].Type == 1)
            {
                m_roleData.surface.Hair = m_allEquipShowList[index].ID;
                ClothesBean tempClothes;
                if(m_roleData.equipDic.TryGetValue(EquipType.Hair, out tempClothes))
                {
                    m_roleData.equipDic[EquipType.Hair] = m_allEquipShowList[index];
                }
            }
            else if (m_allEquipShowList[index].Type == 2)
            {
                m_roleData.surface.Face = m_allEquipShowList[index].ID;
                ClothesBean tempClothes;
                if (m_roleData.equipDic.TryGetValue(EquipType.Face, out tempClothes))
                {
                    m_roleData.equipDic[EquipType.Face] = m_allEquipShowList[index];
                }
            }
            else if (m_allEquipShowList[index].Type == 3)
            {
                m_roleData.surface.Cloth = m_allEquipShowList[index].ID;
                ClothesBean tempClothes;
                if (m_roleData.equipDic.TryGetValue(EquipType.Chest, out tempClothes))
                {
                    m_roleData.equipDic[EquipType.Chest] = m_allEquipShowList[index];
                }
            }
            else if (m_allEquipShowList[index].Type == 4)
            {
                m_roleData.surface.Trousers = m_allEquipShowList[index].ID;
                ClothesBean tempClothes;
                if (m_roleData.equipDic.TryGetValue(EquipType.Pants, out tempClothes))
                {
                    m_roleData.equipDic[EquipType.Pants] = m_allEquipShowList[index];
                }
            }
            else if (m_allEquipShowList[index].Type == 5)
            {
                m_roleData.surface.Shoes = m_allEquipShowList[index].ID;
                ClothesBean tempClothes;
                if (m_roleData.equipDic.TryGetValue(EquipType.Feet, out tempClothes))
                {
                    m_roleData.equipDic[EquipType.Feet] = m_allEquipShowList[index];
                }
            }

            // The Type number is cast straight to EquipType here, while the equipDic updates above
            // use named members. A panel model that has not been assigned yet is skipped, leaving
            // only the data change.
            if (m_roleData.sex == SexEnum.Girl)
            {
                if (m_girlModelObj != null)
                {
                    PlayerSkinManager.ChangeEquipment(m_roleData, (EquipType)m_allEquipShowList[index].Type, m_girlModelObj, false);
                }
            }
            else if(m_roleData.sex == SexEnum.Boy)
            {
                if (m_boyModelObj != null)
                {
                    PlayerSkinManager.ChangeEquipment(m_roleData, (EquipType)m_allEquipShowList[index].Type, m_boyModelObj, false);
                }
            }
        }

        /// <summary>
        /// 初始化装备内容
        /// </summary>
        public void InitEquipContent()
        {           
            // Each grid is built once, because a non-empty map means it already exists and later
            // sex switches reuse it. The first call builds both grids, whichever sex was chosen.
            if (m_girlEquipDic.Count <= 0)
            {
                for (int i = 0; i < m_allEquipShowList.Count; i++)
                {
                    var go = GameObject.Instantiate(m_girlEquipMode);
                    // Odd positions show Blue and even positions show Green, so items 0, 1 and 2
                    // get Green, Blue and Green.
                    if (i%2>0)
                    {
                        go.transform.Find("Blue").gameObject.SetActive(true);
                        go.transform.Find("Green").gameObject.SetActive(false);
                    }
                    else
                    {
                        go.transform.Find("Blue").gameObject.SetActive(false);
                        go.transform.Find("Green").gameObject.SetActive(true);
                    }
                    
                    // SetParent with worldPositionStays false keeps the template's local layout
                    // under the content object.
                    go.transform.SetParent(m_girlEquipContent.transform, false);
                    go.gameObject.SetActive(true);
                    var item = go.GetComponent<CreateRolePanelEquipItem>();
                    if (item == null)
                    {
                        item = go.AddComponent<CreateRolePanelEquipItem>();
                    }
                    // index is the position in m_allEquipShowList: UpdateEquipContent compares
                    // against it, and OnSelectRoleEquip uses it to pick the clothes entry.
                    item.Init(this);
                    int temp = i;
                    item.index = temp;
                    m_girlEquipItemList.Add(item);
                    // Dictionary.Add throws ArgumentException on a repeated clothes ID, which
                    // stops the grid build at that item.
                    m_girlEquipDic.Add(m_allEquipShowList[temp].ID, go);
                    var abItemResName = Common.Utils.GetAssetName(m_allEquipShowList[i].IconGirl, AssetSuffixEnum.png);
                    var abItemBundleName = m_allEquipShowList[i].AbIconGirl;
                    // The callback captures this iteration's go, so each icon lands on its own
                    // item; a null sprite leaves the template icon unchanged.
                    TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(abItemResName, abItemBundleName, (s) => {
                        if (s == null)
                        {
                            return;
                        }
                        go.transform.Find("EquipIcon").GetComponent<Image>().sprite = s;
                    });
                }
            }

            // Same build for the boy grid, using the boy icon and bundle fields.
            if (m_boyEquipDic.Count <= 0)
            {
                for (int i = 0; i < m_allEquipShowList.Count; i++)
                {
                    var go = GameObject.Instantiate(m_boyEquipMode);
                    if (i % 2 > 0)
                    {
                        go.transform.Find("Blue").gameObject.SetActive(true);
                        go.transform.Find("Green").gameObject.SetActive(false);
                    }
                    else
                    {
                        go.transform.Find("Blue").gameObject.SetActive(false);
                        go.transform.Find("Green").gameObject.SetActive(true);
                    }
                    go.transform.SetParent(m_boyEquipContent.transform, false);
                    go.gameObject.SetActive(true);
                    var item = go.GetComponent<CreateRolePanelEquipItem>();
                    if (item == null)
                    {
                        item = go.AddComponent<CreateRolePanelEquipItem>();
                    }
                    item.Init(this);
                    int temp = i;
                    item.index = temp;
                    m_boyEquipItemList.Add(item);
                    m_boyEquipDic.Add(m_allEquipShowList[temp].ID, go);
                    var abItemResName = Common.Utils.GetAssetName(m_allEquipShowList[i].IconBoy, AssetSuffixEnum.png);
                    var abItemBundleName = m_allEquipShowList[i].AbIconBoy;
                    TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(abItemResName, abItemBundleName, (s) => {
                        if (s == null)
                        {
                            return;
                        }
                        go.transform.Find("EquipIcon").GetComponent<Image>().sprite = s;
                    });
                }
            }
        }

        /// <summary>
        /// Sets every item in the current sex's grid to selected or unselected, so exactly one
        /// shows the selected effect when index is in range. With any other sex value nothing
        /// changes.
        /// </summary>
        private void UpdateEquipContent(int index)
        {
            if (m_roleData.sex == SexEnum.Girl)
            {
                for (int i = 0; i < m_girlEquipItemList.Count; i++)
                {
                    if (i == index)
                    {
                        m_girlEquipItemList[i].OnShowSelectEffect();
                    }
                    else
                    {
                        m_girlEquipItemList[i].OnShowNoSelectEffect();
                    }
                }
            }
            else if (m_roleData.sex == SexEnum.Boy)
            {
                for (int i = 0; i < m_boyEquipItemList.Count; i++)
                {
                    if (i == index)
                    {
                        m_boyEquipItemList[i].OnShowSelectEffect();
                    }
                    else
                    {
                        m_boyEquipItemList[i].OnShowNoSelectEffect();
                    }
                }
            }
        }

        /// <summary>
        /// Turns by 90° from the current heading over 0.3 s, with the sign taken from the cross
        /// product. It then walks to targetX over 2.5 s, turns to local yaw 180 and idles before
        /// calling cb. Y and z keep their starting values.
        /// </summary>
        private void PlayerMoveOld(Transform playerTrans,float targetX,Action cb=null)
        {
            var tempRotateSpeed = 0.3f;
            Vector3 tempPoint = playerTrans.position;
            Vector3 tempMovePoint = new Vector3(targetX, tempPoint.y, tempPoint.z);
            Quaternion tempQuat = Quaternion.LookRotation(tempMovePoint - tempPoint);
            // The y component of forward × direction is positive when the target lies to the
            // model's right, which gives +90° here.
            Vector3 tempCrossVec = Vector3.Cross(playerTrans.forward, tempMovePoint - tempPoint);
            float eulerAngle = 0f;
            if (tempCrossVec.y > 0)
            {
                eulerAngle = 90f;
            }
            else
            {
                eulerAngle = -90f;
            }

            Vector3 tempEulerAngleVec = new Vector3(0f, eulerAngle, 0f);
            MecanimBehaviour tempMecanim = playerTrans.GetComponent<MecanimBehaviour>();
            playerTrans.DOBlendableRotateBy(tempEulerAngleVec, tempRotateSpeed).SetEase(Ease.Linear).OnComplete(delegate
            {
                MecanimBehaviour.AnimationKey tempAniKey = MecanimBehaviour.AnimationKey.Walk;
                float tempMoveSpeed = 2.5f;
                tempMecanim.PlayAnimation(tempAniKey, true);
                playerTrans.DOMove(tempMovePoint, tempMoveSpeed, false).SetEase(Ease.Linear).OnComplete(delegate
                {
                    playerTrans.DOLocalRotate(new Vector3(0, 180f, 0), tempRotateSpeed).SetEase(Ease.Linear).OnComplete(delegate
                    {
                        tempMecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
                        if(cb!=null)
                        {
                            cb();
                        }
                    });
                });
            });
        }

        /// <summary>
        /// The walk used by PlayerEnter and PlayerLeave. It snaps to face along x, walks to targetX
        /// keeping y and z, then turns to local yaw 180 and idles before calling cb. The second
        /// argument of DOMove is a duration, so every walk takes 2.2 s whatever the distance.
        /// </summary>
        private void PlayerMove(Transform playerTrans,float targetX,Action cb=null)
        {
            var tempRotateSpeed = 0.3f;
            Vector3 tempPoint = playerTrans.position;
            Vector3 tempMovePoint = new Vector3(targetX, tempPoint.y, tempPoint.z);
            Quaternion tempQuat = Quaternion.LookRotation(tempMovePoint - tempPoint);
            // Example: a model at world yaw 180 faces −z. With the target at a larger x, forward ×
            // direction is (0, −1, 0), so eulerAngle becomes 90 and the model faces +x, toward the
            // target.
            Vector3 tempCrossVec = Vector3.Cross(playerTrans.forward, tempMovePoint - tempPoint);
            float eulerAngle = 0f;
            if (tempCrossVec.y > 0)
            {
                eulerAngle = -90f;
            }
            else
            {
                eulerAngle = 90f;
            }

            Vector3 tempEulerAngleVec = new Vector3(0f, eulerAngle, 0f);

            // This sets the world rotation outright rather than turning from the current heading.
            playerTrans.rotation = Quaternion.Euler(tempEulerAngleVec);

            MecanimBehaviour tempMecanim = playerTrans.GetComponent<MecanimBehaviour>();
            MecanimBehaviour.AnimationKey tempAniKey = MecanimBehaviour.AnimationKey.Walk;
            float tempMoveSpeed = 2.2f;
            tempMecanim.PlayAnimation(tempAniKey, true);
            playerTrans.DOMove(tempMovePoint, tempMoveSpeed, false).SetEase(Ease.Linear).OnComplete(delegate
            {
                // DOLocalRotate works in the parent's frame, so yaw 180 here is relative to the
                // point the model sits under.
                playerTrans.DOLocalRotate(new Vector3(0, 180f, 0), tempRotateSpeed).SetEase(Ease.Linear).OnComplete(delegate
                {
                    tempMecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
                    if (cb != null)
                    {
                        cb();
                    }
                });
            });
        }

        /// <summary>
        /// Walks a walk-in model sideways out of place: the boy moves by +m_offsetVec and the girl
        /// by −m_offsetVec from their current local positions. The targets are converted to world
        /// space through their select points, and only x is used. The matching walk-in model must
        /// already exist.
        /// </summary>
        private void PlayerLeave(SexEnum sex)
        {
            Vector3 targetPos = Vector3.zero;
            if (sex == SexEnum.Boy)
            {
                targetPos = m_boyModel.transform.localPosition + m_offsetVec;
                Vector3 tempPos = m_selectBoyPoint.transform.TransformPoint(targetPos);
                var targetX = tempPos.x;                
                PlayerMove(m_boyModel.transform, targetX, null);               
            }
            else
            {
                targetPos = m_girlModel.transform.localPosition - m_offsetVec;
                Vector3 tempPos = m_selectGirlPoint.transform.TransformPoint(targetPos);
                var targetX = tempPos.x;
                PlayerMove(m_girlModel.transform, targetX, null);
            }
        }

        /// <summary>
        /// Walks the model until its world x equals that of its select point's origin, with y and z
        /// unchanged. Because __InitUIModelPanel starts each model offset from its point, this
        /// brings it back onto the point.
        /// </summary>
        private void PlayerEnter(SexEnum sex,Action cb=null)
        {
            if (sex == SexEnum.Boy)
            {
                Vector3 tempPos = m_selectBoyPoint.transform.TransformPoint(Vector3.zero);
                var targetX = tempPos.x;                
                PlayerMove(m_boyModel.transform, targetX, cb);
            }
            else
            {
                Vector3 tempPos = m_selectGirlPoint.transform.TransformPoint(Vector3.zero);
                var targetX = tempPos.x;
                PlayerMove(m_girlModel.transform, targetX, cb);
            }
        }

        /// <summary>
        /// 原地旋转走
        /// </summary>
        private void PlayerMoveOld(Transform playerTrans, float targetX)
        {
            var tempRotateSpeed = 0.3f;
            Vector3 tempPoint = playerTrans.position;
            Vector3 tempMovePoint = new Vector3(targetX, tempPoint.y, tempPoint.z);
            Quaternion tempQuat = Quaternion.LookRotation(tempMovePoint - tempPoint);
            MecanimBehaviour tempMecanim = playerTrans.GetComponent<MecanimBehaviour>();
            playerTrans.DORotateQuaternion(tempQuat, tempRotateSpeed).SetEase(Ease.Linear).OnComplete(delegate
            {
                MecanimBehaviour.AnimationKey tempAniKey = MecanimBehaviour.AnimationKey.Walk;
                float tempDis = Vector3.Distance(tempPoint, tempMovePoint);
                float tempMoveSpeed = tempDis * 2f;
                if (tempDis > 2f)
                {
                    tempMoveSpeed = tempDis * 0.5f;
                    tempAniKey = MecanimBehaviour.AnimationKey.Run;
                }
                tempMecanim.PlayAnimation(tempAniKey, true);
                playerTrans.DOMove(tempMovePoint, tempMoveSpeed, false).SetEase(Ease.Linear).OnComplete(delegate
                {
                    playerTrans.DOLocalRotate(Vector3.zero, tempRotateSpeed).SetEase(Ease.Linear).OnComplete(delegate
                    {
                        tempMecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Walk, true);
                        playerTrans.DOLocalMoveZ(2f, tempMoveSpeed, false).SetEase(Ease.Linear).OnComplete(delegate {
                            tempMecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
                            // Shows the sex-selection screen and plays the configured voice only
                            // while that screen is hidden, so later completions do not replay it.
                            if(!m_selectSexPanel.activeSelf)
                            {
                                m_selectSexPanel.gameObject.SetActive(true);
                                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(150101), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(150101));
                            }
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Adds −2° of yaw per pixel of horizontal drag, so dragging 10 px right turns the model by
        /// −20°; pitch and roll are reset to 0. Does nothing before the girl panel model exists.
        /// </summary>
        public void OnDragGirlModel(PointerEventData eventData)
        {
            if(m_girlModelObj == null)
            {
                return;
            }
            float tempAngle = m_girlModelObj.transform.localRotation.eulerAngles.y;
            tempAngle += -eventData.delta.x * 2;
            m_girlModelObj.transform.localRotation = Quaternion.Euler(0, tempAngle, 0);
        }

        /// <summary>
        /// Same rotation rule for the boy panel model.
        /// </summary>
        public void OnDragBoyModel(PointerEventData eventData)
        {
            if (m_boyModelObj == null)
            {
                return;
            }
            float tempAngle = m_boyModelObj.transform.localRotation.eulerAngles.y;
            tempAngle += -eventData.delta.x * 2;
            m_boyModelObj.transform.localRotation = Quaternion.Euler(0, tempAngle, 0);
        }

        /// <summary>
        /// 随机名称返回
        /// </summary>
        public void OnRandomNameResponse(string name)
        {
            // Completes confirmation by storing the returned name and sending the create request
            // with all choices in m_roleData. m_canClick stays false, so confirm stays locked
            // until back or the reset event.
            m_roleData.name = name;
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().CreatRoleRequest(m_roleData);
        }

        /// <summary>
        /// Ignored until the walk-in finishes. It sets the boy model fields, builds the panel model
        /// on first use, switches panels, builds the grids, selects item 0 and slides the chest in.
        /// </summary>
        private void OnClickBoyBtn()
        {
            if(!m_canChoose)
            {
                return;
            }
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName+".ogg", DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            m_roleData.sex = SexEnum.Boy;
            m_roleData.prefabRootStr = "Boy_an";
            m_roleData.abName = "maps_tropic01_model_boy_an";
            if(m_boyModelObj == null)
            {
                // The callback places the model under m_boyModelPoint facing yaw 180 and makes
                // sure it has a SkeletonAvatar. Until the callback runs, m_boyModelObj stays null
                // and the drag and equip code skip it.
                PlayerSkinManager.InstanceRoleModel(m_roleData, (model) =>
                {
                    m_boyModelObj = model;
                    m_boyModelObj.transform.parent = m_boyModelPoint;
                    m_boyModelObj.transform.localPosition = Vector3.zero;
                    m_boyModelObj.transform.localScale = Vector3.one;
                    m_boyModelObj.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    var tempAvatar = m_boyModelObj.GetComponent<SkeletonAvatar>();
                    if (tempAvatar == null)
                    {
                        tempAvatar = m_boyModelObj.AddComponent<SkeletonAvatar>();
                    }
                    tempAvatar.SetSkeleton(m_boyModelObj);
                });
            }            
            m_selectSexPanel.SetActive(false);
            m_selectBoyPanel.SetActive(true);
            m_selectGirlPanel.SetActive(false);            
            InitEquipContent();
            OnSelectRoleEquip(0);
            // From() animates the chest from 25 units to the right back to its current place over
            // 0.75 s.
            m_boyChest.transform.DOBlendableMoveBy(new Vector3(25f, 0f), 0.75f).From();

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260100), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260100));
        }

        /// <summary>
        /// Mirror of OnClickBoyBtn for the girl: the same guard, model build, panel switch, grid
        /// setup and chest slide.
        /// </summary>
        private void OnClickGirlBtn()
        {
            if (!m_canChoose)
            {
                return;
            }
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg", DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            m_roleData.sex = SexEnum.Girl;
            m_roleData.prefabRootStr = "Girl_an";
            m_roleData.abName = "maps_tropic01_model_girl_an";
            if (m_girlModelObj == null)
            {                
                PlayerSkinManager.InstanceRoleModel(m_roleData, (model) =>
                {
                    m_girlModelObj = model;
                    m_girlModelObj.transform.parent = m_girlModelPoint;
                    m_girlModelObj.transform.localPosition = Vector3.zero;
                    m_girlModelObj.transform.localScale = Vector3.one;
                    m_girlModelObj.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    var tempAvatar = m_girlModelObj.GetComponent<SkeletonAvatar>();
                    if (tempAvatar == null)
                    {
                        tempAvatar = m_girlModelObj.AddComponent<SkeletonAvatar>();
                    }
                    tempAvatar.SetSkeleton(m_girlModelObj);
                });
            }            
            m_selectSexPanel.SetActive(false);
            m_selectBoyPanel.SetActive(false);
            m_selectGirlPanel.SetActive(true);            
            InitEquipContent();
            OnSelectRoleEquip(0);
            m_girlChest.transform.DOBlendableMoveBy(new Vector3(25f, 0f), 0.75f).From();

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260100), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260100));
        }

        /// <summary>
        /// Returns to the sex-selection screen with a new RoleData, dropping earlier choices, and
        /// unlocks confirm. The panel models and grids are kept for reuse.
        /// </summary>
        private void OnClickBackBtn()
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg", DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            m_roleData.sex = SexEnum.None;
            m_selectSexPanel.SetActive(true);
            m_selectBoyPanel.SetActive(false);
            m_selectGirlPanel.SetActive(false);
            m_roleData = RoleData.New();
            m_canClick = true;
        }

        /// <summary>
        /// The lock is set before the request, so a second press cannot send another name request
        /// while the first is pending.
        /// </summary>
        private void OnClickSureBtn()
        {
            if(!m_canClick)
            {
                return;
            }
            m_canClick = false;
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg", DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            // Language and sex are sent as ints; the reply arrives through the RandomNameResponse
            // event handled by OnRandomNameResponse.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().RandomNameRequest((int)TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage(), (int)m_roleData.sex);
        }

        /// <summary>
        /// Loads both walk-in models from the same m_roleData, overwriting its sex and model fields
        /// between the two requests. Afterwards m_roleData holds the boy settings until a sex
        /// button sets them again.
        /// </summary>
        private void __InitUIModelPanel()
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260000), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260000));
            m_roleData.sex = SexEnum.Girl;
            m_roleData.prefabRootStr = "Girl_an";
            m_roleData.abName = "maps_tropic01_model_girl_an";
            
            PlayerSkinManager.InstanceRoleModel(m_roleData, (girlModel) =>{
                m_girlModel = girlModel;
                m_girlModel.transform.parent = m_selectGirlPoint.transform;
                // The girl starts at −m_offsetVec and the boy at +m_offsetVec from their points,
                // and each then walks back to its point's origin through PlayerEnter.
                m_girlModel.transform.localPosition = Vector3.zero - m_offsetVec;
                m_girlModel.transform.localScale = Vector3.one;
                m_girlModel.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                PlayerEnter(SexEnum.Girl);

            });
            m_roleData.sex = SexEnum.Boy;
            m_roleData.prefabRootStr = "Boy_an";
            m_roleData.abName = "maps_tropic01_model_boy_an";
            
            PlayerSkinManager.InstanceRoleModel(m_roleData, (boyModel) => {
                m_boyModel = boyModel;
                m_boyModel.transform.parent = m_selectBoyPoint.transform;
                m_boyModel.transform.localScale = Vector3.one;
                m_boyModel.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                m_boyModel.transform.localPosition = Vector3.zero + m_offsetVec;
                // Only the boy's arrival enables the sex buttons; the girl's walk has no callback.
                PlayerEnter(SexEnum.Boy,delegate {
                    m_canChoose = true;
                });
            });            
        }

        /// <summary>
        /// Plays the Change animation on the panel model of the current sex and returns to Idle
        /// when it finishes; any sex other than Boy uses the girl model. If Change is the last
        /// played key, the call does nothing.
        /// </summary>
        public void PlayerLookCloth()
        {
            var sex = m_roleData.sex;
            GameObject tempModelObj = null;
            if (sex==SexEnum.Boy)
            {
                tempModelObj = m_boyModelObj;
            }
            else
            {
                tempModelObj = m_girlModelObj;
            }
            if (tempModelObj != null)
            {
                MecanimBehaviour tempMecanim = tempModelObj.GetComponent<MecanimBehaviour>();
                if(tempMecanim.m_lastPlayAnimationKey!= MecanimBehaviour.AnimationKey.Change)
                {
                    tempMecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Change, true, 1, false);
                    tempMecanim.RegisterFinishCallback(MecanimBehaviour.AnimationKey.Change, (mecanim) =>
                    {
                        tempMecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true, 1, false);
                    });
                }                
            }
        }


        /// <summary>
        /// 重置是否能化妆
        /// </summary>
        private void __OnResetSelectCreateRole()
        {
            // Unlocks the confirm button after a UIMsgResetSelectRole event.
            m_canClick = true;
        }
    }
}
