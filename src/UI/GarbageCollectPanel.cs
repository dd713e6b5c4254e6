/*
 * Runs a garbage-sorting mini game. Init scatters the proxy's garbage items over randomly chosen
 * slots and Show loads three bin models. Items reach a bin either by pointer drag (OnBeginDrag,
 * OnDrag, OnEndDrag) or by TV key codes routed through TvInputKeyUp and __TvCollectGarbage. Both
 * paths end in CollectDragEndType, which compares the item's RubbishType from the Rubbish_CN table
 * with the bin, animates the item into the bin and, on the tenth correct drop, calls the proxy's
 * clear request and opens the reward panel. A Detail popup lists the remaining items per bin type
 * with images, names and voices. Fields such as dragObj, selectGarbage, currentType, isRight and
 * m_bIsDealing carry state between the drag, hover and tween callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using Common.SecurityUtil.Pool;
using proxy;
using ResourceLoader;
using Common;
using UnityEngine.EventSystems;

namespace UI
{
    public class GarbageCollectPanel : UIBase
    {
        /// <summary>
        /// Parent of the garbage slots; Init picks children by indexes 0..19, so it needs at least
        /// 20 children.
        /// </summary>
        private Transform m_garbageRoot;
        private Button m_back_btn;
        private Canvas cavs;
        /// <summary>
        /// Copy of the picked item that follows the pointer or the TV tween; its active state marks
        /// an item in flight, and OnDrag, OnEndDrag and __OnClickDetailBtn check it.
        /// </summary>
        private Image dragObj;
        /// <summary>
        /// Second copy that plays the fly-into-bin animation after a correct drop, so dragObj can
        /// be hidden at once.
        /// </summary>
        private Image tweenObj;
        /// <summary>
        /// Last pointer position converted to canvas world space; OnDrag and OnEndDrag both use it
        /// for the bin hit tests.
        /// </summary>
        private Vector3 pos;
        /// <summary>
        /// Key is the item's index in proxy.garbageList, value is the Image of the shuffled slot it
        /// was placed in.
        /// </summary>
        private Dictionary<int, Image> garbageDic;
        /// <summary>
        /// Slot currently hidden at alpha 0 while its copy moves; set back to alpha 1 when another
        /// slot is picked or a drop misses.
        /// </summary>
        private Image selectGarbage;
        /// <summary>
        /// Count of correct drops; CollectDragEndType ends the game when it reaches 10.
        /// </summary>
        private int collectNum;
        /// <summary>
        /// Bin type (1, 2 or 3) to the Animation of its model; filled asynchronously by LoadModel,
        /// so an entry exists only after that model has loaded.
        /// </summary>
        private Dictionary<int, Animation> modelDic;
        /// <summary>
        /// Bin type to the DOTweenAnimation on its garbage button, restarted on each correct drop
        /// into that bin.
        /// </summary>
        private Dictionary<int, DOTweenAnimation> tweenDic;
        private Transform modelRoot;
        /// <summary>
        /// Seconds after a drag ends during which OnBeginDrag refuses to start a new drag.
        /// </summary>
        private float cd = 0.2f;
        private Transform confirmView;
        private Transform getView;
        private Button confirmBtn;
        private Button cancelBtn;
        private Button getBtn;
        private GarbageProxy proxy;
        private Transform crab_flip;
        private Transform cameraTrans;

        /// <summary>
        /// Bin under the pointer during a drag, -1 when none; CollectDragType uses it to react only
        /// when the hovered bin changes.
        /// </summary>
        private int currentType;
        /// <summary>
        /// True while the hovered bin, or the TV target bin, matches the item and is showing its
        /// Open animation.
        /// </summary>
        private bool isRight;

        private Text haveText;
        private Text countText;

        /// <summary>
        /// Time.time before which new drags are ignored; OnEndDrag sets it to the end time plus cd.
        /// </summary>
        private float resetTime;

        //开嘴标志
        private bool isOpenMouth =false;

        private Transform m_DetailView;
        private Button m_DetailBtn;
        private Transform m_DetailContainer;
        /// <summary>
        /// Local position of the detail container captured in Init; __OnClickPopViewBg moves the
        /// container back here when closing.
        /// </summary>
        private Vector3 m_DetailContainerVec;
        private Button m_PopViewBg;
        private GameObject m_Detialtem;
        private ScrollRect m_ScrollView;
        private Transform m_ItemContent;
        private Transform m_BtnGround;
        private Transform m_GarbageShow;
        private Transform m_Garbage;
        private Image m_GarbageImage;
        private Text m_GarbageNameText;
        /// <summary>
        /// Name number of the highlighted type button in the detail popup; 0 is used as "none" by
        /// Init, the open path and the close path.
        /// </summary>
        private int m_CurrBtnIndex;
        private LanguageDefine m_LanguageDefine;
        /// <summary>
        /// TV selection in the bin row, in left-to-right screen order: 0 is type 3, 1 is type 1, 2
        /// is type 2.
        /// </summary>
        private int m_iSelectUIidx;
        private GameObject m_tvObjDetalBtnSelect;
        /// <summary>
        /// TV selection in the confirm dialog: 0 is cancel, 1 is confirm, matching the order of
        /// m_tvConfirmSelectList.
        /// </summary>
        private int m_iSelectConfirmIdx;
        /// <summary>
        /// Set while a TV-started item is flying to a bin; blocks further TV drops until the scale
        /// tween in CollectDragEndType completes.
        /// </summary>
        private bool m_bIsDealing;
        /// <summary>
        /// True when TV focus is on the detail button above the bins instead of on a bin.
        /// </summary>
        private bool m_bIsSelDetal;
        /// <summary>
        /// Inside the detail popup: true when focus is on the type button row, false when it is on
        /// the item grid.
        /// </summary>
        private bool m_bIsSelToggle;
        private int m_iSelectDetailBtnIdx;
        private int m_iSelectDetailItemsIdx;
        private static Action bjp;
        private List<int> m_BtnNameList = new List<int>();
        private Dictionary<int, Button> m_GroundBtnDic = new Dictionary<int, Button>();
        private Dictionary<int, List<int>> m_DetailGarbageDic = new Dictionary<int, List<int>>();
        private List<Transform> m_ItemBackList = new List<Transform>();
        private List<int> m_GarbageList = new List<int>();
        private float m_ChangeTime = 0.5f;
        private float m_GarbageShowTime = 0.5f;
        private float m_GarbageShowDetalTime = 2f;
        /// <summary>
        /// Index in proxy.garbageList to whether the TV path has already collected that item, so
        /// __TvCollectGarbage skips it.
        /// </summary>
        private Dictionary<int, bool> m_tvGarbageIdxisDealDic = new Dictionary<int, bool>();
        /// <summary>
        /// Bin type to the world position of its garbage button, which is the target of the TV move
        /// tween.
        /// </summary>
        private Dictionary<int, Vector3> m_tvGarbageDestPosDic = new Dictionary<int, Vector3>();
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        private List<GameObject> m_tvConfirmSelectList = new List<GameObject>();
        private List<GameObject> m_tvDetailBtnSelectList = new List<GameObject>();
        private List<GameObject> m_tvDetailItemsSelectList = new List<GameObject>();
        private List<int> m_tvDetailItemsIdList = new List<int>();

        /// <summary>
        /// Only sets how UIBase finds, layers and shows the prefab; all scene lookups wait until
        /// Init.
        /// </summary>
        public GarbageCollectPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_garbagecollectpanel";
            AssetName = "GarbageCollectPanel.prefab";
            HideNeedDestory = true;
        }

        /// <summary>
        /// Looks up scene objects, wires buttons and lays out the garbage. The order matters: proxy
        /// is fetched before the garbage loop and DetailTran, the detail fields are found before
        /// PlayWelcomeSound calls __ShowDetailPanel, and m_tvButtonSelectList is filled before
        /// PlayWelcomeSound highlights a bin.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            m_LanguageDefine = LocalizationConfig.GetInstance().GetCurLanguage();
            m_garbageRoot = Transform.Find("GarbageRoot");
            dragObj = Transform.Find("GarbageRoot/dragObj").GetComponent<Image>();
            tweenObj = Transform.Find("GarbageRoot/tweenObj").GetComponent<Image>();

            m_back_btn = Transform.Find("back_btn").GetComponent<Button>();
            modelRoot = Transform.Find("ModelCam/model");
            confirmView = Transform.Find("confirmView");
            getView = Transform.Find("getView");
            cameraTrans = Transform.Find("ModelCam");
            confirmBtn = confirmView.Find("confirmBtn").GetComponent<Button>();
            cancelBtn = confirmView.Find("cancelBtn").GetComponent<Button>();
            getBtn = getView.Find("getBtn").GetComponent<Button>();
            crab_flip = Transform.Find("crab_flip");

            haveText = getView.Find("getBtn/have").GetComponent<Text>();
            countText = getView.Find("getBtn/count").GetComponent<Text>();

            m_back_btn.onClick.AddListener(OnClickBack);
            confirmBtn.onClick.AddListener(BackMain);
            getBtn.onClick.AddListener(BackMain);
            cancelBtn.onClick.AddListener(OnClickCancel);
            currentType = -1;

            // Hides the ocean camera while the panel is open; BackMain and the CollectEnd callback
            // turn it back on.
            OceanWorldManager.GetInstance().ShowOceanCamera(false);
            proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GarbageProxy>();
            // Canvas whose RectTransform converts pointer positions into world space in OnDrag and
            // OnEndDrag.
            cavs = TSingletonM<UIManager>.GetInstance().Canvas;
            collectNum = 0;
            List<int> list = new List<int>();
            System.Random rand = new System.Random();
            garbageDic = new Dictionary<int, Image>();
            modelDic = new Dictionary<int, Animation>();
            tweenDic = new Dictionary<int, DOTweenAnimation>();
            // Pool of slot indexes 0..19 for the shuffle below.
            for (int i = 0; i < 20; i++)
            {
                list.Add(i);
            }
            // Bin buttons garbage1..garbage3. The loop index is the bin type and is copied into
            // ni, so each click lambda keeps its own value and not the shared loop variable.
            for (int i = 1; i < 4; i++)
            {
                Button bt = Transform.Find("garbage" + i).GetComponent<Button>();
                int ni = i;
                bt.onClick.AddListener(()=> PlayRubbishSounds(ni));
                tweenDic.Add(ni, bt.GetComponent<DOTweenAnimation>());
                m_tvGarbageDestPosDic.Add(ni, bt.transform.position);
            }
             
            //计算 数据

            GlobalconfigBean globalconfigData = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40009);
            //count

            haveText.text = proxy.garbageList.Count.ToString();
            // Shows collected items against the required count; for example 7 items with Value1 10
            // give "7" and "/10".
            countText.text = "/" + globalconfigData.Value1;
            // Partial Fisher-Yates shuffle: step i swaps a random entry from positions i..19 into
            // position i, so each item gets a distinct random child. Example: if the first two
            // draws are r = 12 and then r = 4, item 0 goes to child 12 and item 1 to child 4.
            // Needs at most 20 items, because at i = 20 rand.Next(20, 20) returns 20 and list[20]
            // is out of range.
            for (int i = 0; i < proxy.garbageList.Count; i++)
            {
                int r = rand.Next(i, 20);
                int childIndex = list[r];
                list[r] = list[i];
                list[i] = childIndex;

                GameObject obj = m_garbageRoot.GetChild(childIndex).gameObject;
                // Keyed by list position i, not by child index, so later lookups use the same
                // index that InitGarbage passes to the drag handlers.
                garbageDic.Add(i, obj.GetComponent<Image>());
                //初始化 垃圾
                InitGarbage(obj, (int)proxy.garbageList[i], i);

                //保存垃圾 数据
                m_GarbageList.Add((int)proxy.garbageList[i]);
                // Every item starts as not yet collected for the TV path.
                m_tvGarbageIdxisDealDic[i] = false;
            }

            // TV highlight frames for the three bins, in the left-to-right order used by
            // m_iSelectUIidx.
            m_tvButtonSelectList.Add(Transform.Find("Select0").gameObject);
            m_tvButtonSelectList.Add(Transform.Find("Select1").gameObject);
            m_tvButtonSelectList.Add(Transform.Find("Select2").gameObject);
            m_iSelectUIidx = 0;


            m_DetailView = Transform.Find("DetailView").transform;
            m_DetailBtn = m_DetailView.Find("DetailBtn").GetComponent<Button>();

            m_DetailContainer = m_DetailView.Find("DetailContainer");
            m_DetailContainerVec = m_DetailContainer.localPosition;
            m_PopViewBg = m_DetailContainer.Find("PopViewBg").GetComponent<Button>();

            m_Detialtem = m_DetailContainer.Find("Detialtem").gameObject;
            // Template row for the detail list; it stays hidden, so only clones made by
            // __CloneItem appear in the list.
            m_Detialtem.SetActive(false);


            m_ScrollView = m_DetailContainer.Find("ScrollView").GetComponent<ScrollRect>();
            m_ItemContent = m_ScrollView.transform.Find("Viewport/Content");

            m_BtnGround = m_DetailContainer.Find("BtnGround");
            m_GarbageShow = m_DetailView.Find("GarbageShow");
            m_Garbage = m_GarbageShow.Find("Garbage");
            m_GarbageImage = m_Garbage.Find("mask/GarbageImage").GetComponent<Image>();
            m_GarbageNameText = m_Garbage.Find("NameText").GetComponent<Text>();

            m_tvObjDetalBtnSelect = m_DetailView.Find("DetailBtn/Select").gameObject;

            // DetailTran needs m_BtnGround and the select frames found above, and it highlights
            // the first type button.
            DetailTran();
            PlayWelcomeSound();

            // Cancel comes first and confirm second, so m_iSelectConfirmIdx 0 means cancel and
            // Enter on it only closes the dialog.
            m_tvConfirmSelectList.Add(confirmView.Find("cancelBtn/Select").gameObject);
            m_tvConfirmSelectList.Add(confirmView.Find("confirmBtn/Select").gameObject);
            _SetUIConfirmSelect(0);
            m_iSelectConfirmIdx = 0;
            // Starts the panel's background music; Destroy switches back to the current map's
            // track.
            AudioFilesBean info = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150014);
            EventDispatcher.TriggerEvent("SettingEvent.PlayMusic", info.AudioName + ".ogg", info.AbName);
        }


        /// <summary>
        /// Hooks the detail button and the popup background; both act as toggles for the popup.
        /// </summary>
        void __BtnInDetailClick()
        {
            m_DetailBtn.onClick.AddListener(__OnClickDetailBtn);
            m_PopViewBg.onClick.AddListener(__OnClickPopViewBg);
        }

        //垃圾详情
        void DetailTran()
        {
            // Builds the type button row from the m_BtnGround children. Their names must parse as
            // ints (int.Parse throws otherwise); each name becomes the key in m_GroundBtnDic, and
            // the order of m_BtnNameList is the TV left-right order.
            __BtnInDetailClick();


            // Clears all lists so the row can be rebuilt. m_DetailGarbageDic stays empty here, so
            // the item grid has no entries until __OnClickDetailBtn calls __GarbageDetail.
            m_GroundBtnDic.Clear();
            m_DetailGarbageDic.Clear();
            m_ItemBackList.Clear();
            m_BtnNameList.Clear();
            m_GarbageList.Clear();
            // 0 means no current button, so the __OnClickGroundBtn call at the end does not return
            // early unless a button is named 0.
            m_CurrBtnIndex = 0;

            for (int i = 0; i < proxy.garbageList.Count; i++)
            {
                m_GarbageList.Add((int)proxy.garbageList[i]);
               
            }

            m_tvDetailBtnSelectList.Clear();
            int btnMount = m_BtnGround.childCount;
            for (int i = 0; i < btnMount; i++)
            {
                Button btn = m_BtnGround.GetChild(i).GetComponent<Button>();
                int nameIndex = int.Parse(btn.gameObject.name);
                m_GroundBtnDic.Add(nameIndex, btn);
                m_BtnNameList.Add(nameIndex);
                // nameIndex is declared inside the loop, so each lambda captures its own button
                // name.
                btn.onClick.AddListener(() =>
                {
                    __OnClickGroundBtn(nameIndex);
                });

                m_tvDetailBtnSelectList.Add( m_BtnGround.GetChild(i).Find("Select").gameObject);
            }

            m_iSelectDetailBtnIdx = 0;
            m_bIsSelToggle = true;
            _SetUIDetailBtnSelect(m_iSelectDetailBtnIdx);
            // Highlights the first type button and plays its type voice while Init runs.
            __OnClickGroundBtn(m_BtnNameList[m_iSelectDetailBtnIdx]);
        }

        /// <summary>
        /// Plays a voice queue: a common line (420002), then a line chosen by whether enough
        /// garbage exists. With fewer items than Value1 of config 40009 (for example 6 of 10) the
        /// panel shows the get view, hides the back button and the detail button, and highlights no
        /// bin, so Enter and back both just leave through BackMain. Otherwise the detail button is
        /// shown and bin selection 0 is highlighted.
        /// </summary>
        void PlayWelcomeSound()
        {
            GlobalconfigBean globalconfigData = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40009);
            string brilliant = CommonVoiceParse.GetVoiceByID(420002);
            string brilliantAbName = CommonVoiceParse.GetVoiceAbNameByID(420002);
            // Suffix removed from the localized voice names, so AudioPlayData gets names without
            // ".ogg".
            string unit = "." + AssetSuffixEnum.ogg.ToString();
            List<AudioPlayData> list = new List<AudioPlayData>();
            AudioPlayData data = new AudioPlayData(brilliant, brilliantAbName);
            list.Add(data);

            if (proxy.garbageList.Count < globalconfigData.Value1)
            {
                string palyFailed = LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(274000).Replace(unit, string.Empty);
                string palyFailedAbName = LocalizationConfig.GetInstance().GetVoiceAssetBundelWithLanguage(274000);
                AudioPlayData data1 = new AudioPlayData(palyFailed, palyFailedAbName);
                list.Add(data1);

                getView.gameObject.SetActive(true);
                m_back_btn.gameObject.SetActive(false);

                __ShowDetailPanel(false);

                _SetUIButtonSelect(-1);
            }
            else
            {
                 __ShowDetailPanel(true);
                string palyFailed = LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(275000).Replace(unit, string.Empty);
                string palyFailedAbName = LocalizationConfig.GetInstance().GetVoiceAssetBundelWithLanguage(275000);
                AudioPlayData data1 = new AudioPlayData(palyFailed, palyFailedAbName);
                list.Add(data1);

                _SetUIButtonSelect(0);
            }
            // Plays the queued clips in order on the default speak source; Destroy stops them with
            // StopMulSound.
            AudioMultiPlay.PlayMulAudio(list, SoundManager.GetInstance().m_defaultSpeakSource);

        }


        /// <summary>
        /// Shows or hides the detail view and button, and keeps the popup container closed in both
        /// cases.
        /// </summary>
        void __ShowDetailPanel(bool state)
        {
            m_DetailView.gameObject.SetActive(state);
            m_DetailBtn.gameObject.SetActive(state);
            m_DetailContainer.gameObject.SetActive(false);
        }
        /// <summary>
        /// Loads model TrashBin_00{type} from bundle maps_tropic01_model_trashbin_00{type}
        /// asynchronously and registers its Animation in modelDic. The callback drops the result if
        /// the panel is no longer active. Types 1, 2 and 3 get local offsets (0,0,0), (-1,-0.07,0)
        /// and (1,0,0) under modelRoot. modelDic.Add throws if a type is already registered, so
        /// each type must be loaded once per panel instance.
        /// </summary>
        private void LoadModel(int type)
        {
            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            string name = "TrashBin_00" + type;
            GameObjPool.GOLoader.LoadGo(name, "maps_tropic01_model_trashbin_00" + type, (prefab) =>
           {
               if (!GetActiveSelf())
               {
                   return;
               }
               GameObject m_pEffect = GameObject.Instantiate(prefab);
               m_pEffect.transform.SetParent(modelRoot);
               if (type == 1)
               {
                   m_pEffect.transform.localPosition = new Vector3(0, 0, 0);
               }
               else if (type == 2)
               {
                   m_pEffect.transform.localPosition = new Vector3(-1, -0.07f, 0);
               }
               else if (type == 3)
               {
                   m_pEffect.transform.localPosition = new Vector3(1, 0, 0);
               }
               modelDic.Add(type, m_pEffect.GetComponent<Animation>());
               m_pEffect.transform.localScale = Vector3.one;
               m_pEffect.transform.localEulerAngles = Vector3.zero;
           });

        }

        /// <summary>
        /// Ignores the tap while more than one finger is down; otherwise it plays the click sound
        /// and voice 276000 and opens the confirm dialog instead of leaving at once.
        /// </summary>
        void OnClickBack()
        {
            if (UnityEngine.Input.touches.Length > 1)
            {
                return;
            }
            AudioFilesBean areawelcomeInfo = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", areawelcomeInfo.AudioName + ".ogg", areawelcomeInfo.AbName);

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(276000), LocalizationConfig.GetInstance().GetVoiceAssetBundelWithLanguage(276000));
            confirmView.gameObject.SetActive(true);
        }
        /// <summary>
        /// Leaves the panel without a reward: plays the click sound, turns the ocean camera back on
        /// and raises the event that destroys this panel.
        /// </summary>
        void BackMain()
        {
            AudioFilesBean areawelcomeInfo = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", areawelcomeInfo.AudioName + ".ogg", areawelcomeInfo.AbName);

            OceanWorldManager.GetInstance().ShowOceanCamera(true);
            EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.GarbageCollectPanel);
        }

        /// <summary>
        /// Closes the confirm dialog only; the game state stays as it was.
        /// </summary>
        void OnClickCancel()
        {
            AudioFilesBean areawelcomeInfo = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", areawelcomeInfo.AudioName + ".ogg", areawelcomeInfo.AbName);

            confirmView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts loading the three bin models. They arrive asynchronously, so modelDic can still
        /// lack entries for a short time after the panel appears. The detail button's TV highlight
        /// starts off.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);

            for (int i = 1; i < 4; i++)
            {
                LoadModel(i);
            }

            m_tvObjDetalBtnSelect.SetActive(false);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            // RemoveNotify removes the same handler, so TV input stops reaching the panel once it
            // is torn down.
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Routes key codes by whichever view is open: 23 and 66 activate, 4 goes back, 21 and 22
        /// step left and right, 19 and 20 step up and down. In each branch the open overlays (get
        /// view, confirm dialog, detail popup) are checked before the bin row, so an overlay takes
        /// the input before whatever lies beneath it.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            // Reacts only when the UI manager names this panel as the one that receives TV input.
            if ( TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.GarbageCollectPanel)
            {
                return;
            }
            if (keyCode == 23 || keyCode == 66)
            {
                if (confirmView.gameObject.activeSelf)
                {
                    if (m_iSelectConfirmIdx == 0)
                    {
                        OnClickCancel();
                    }
                    else
                    {
                        BackMain();
                    }
                }
                else if (getView.gameObject.activeSelf)
                {
                    BackMain();
                }
                else if (m_DetailContainer.gameObject.activeSelf)
                {
                    // Enter on the grid opens the large preview of the focused item; on the type
                    // row it does nothing.
                    if (m_bIsSelToggle == false && m_tvDetailItemsIdList.Count > 0)
                    {
                        __OnClickItemById(m_tvDetailItemsIdList[m_iSelectDetailItemsIdx]);
                    }
                }
                else if (m_bIsSelDetal)
                {
                    __OnClickDetailBtn();
                }
                else {
                    // Maps the selection to a bin type in screen order: left bin is type 3, centre
                    // type 1, right type 2, the same zones the drag hit tests use.
                    switch (m_iSelectUIidx)
                    {
                        case 0:
                            {
                                __TvCollectGarbage(3);
                                break;
                            }
                        case 1:
                            {
                                __TvCollectGarbage(1);
                                break;
                            }
                        case 2:
                            {
                                __TvCollectGarbage(2);
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            else if (keyCode == 4)
            {
                // The back key closes the topmost overlay; from the bin row it opens the exit
                // confirm dialog.
                if (getView.gameObject.activeSelf)
                {
                    BackMain();
                }
                else if (m_DetailContainer.gameObject.activeSelf)
                {
                    __OnClickPopViewBg();
                }
                else if (confirmView.gameObject.activeSelf)
                {
                    OnClickCancel();
                }
                else
                {
                    OnClickBack();
                }

            }
            else if (keyCode == 21)
            {
                if (getView.gameObject.activeSelf)
                {
                    return;
                }
                else if (confirmView.gameObject.activeSelf)
                {
                    m_iSelectConfirmIdx = 0;
                    _SetUIConfirmSelect(m_iSelectConfirmIdx);
                }
                else if (m_DetailContainer.gameObject.activeSelf)
                {
                    if (m_bIsSelToggle)
                    {
                        // Left on the type row moves to the previous button, stopping at 0, and
                        // immediately switches the listed items.
                        if (m_iSelectDetailBtnIdx > 0)
                        {
                            m_iSelectDetailBtnIdx--;
                        }
                        _SetUIDetailBtnSelect(m_iSelectDetailBtnIdx);
                        __OnClickGroundBtn(m_BtnNameList[m_iSelectDetailBtnIdx]);
                    }
                    else {
                        // The grid index is linear, so left from the first item of a row lands on
                        // the last item of the previous row; it stops at 0.
                        if (m_iSelectDetailItemsIdx > 0)
                        {
                            m_iSelectDetailItemsIdx--;
                        }
                        _SetUIDetailItemsSelect(m_iSelectDetailItemsIdx);
                    }

                }
                else if (m_bIsSelDetal)
                {

                }
                else
                {
                    // Left in the bin row stops at the leftmost bin.
                    if (m_iSelectUIidx > 0)
                    {
                        m_iSelectUIidx--;
                    }
                    _SetUIButtonSelect(m_iSelectUIidx);
                }

            }
            else if (keyCode == 22)
            {
                if (getView.gameObject.activeSelf)
                {
                    return;
                }
                if (confirmView.gameObject.activeSelf)
                {
                    m_iSelectConfirmIdx = 1;
                    _SetUIConfirmSelect(m_iSelectConfirmIdx);
                }
                else if (m_DetailContainer.gameObject.activeSelf)
                {
                    if (m_bIsSelToggle)
                    {
                        // Right stops at the last type button.
                        if (m_iSelectDetailBtnIdx < m_tvDetailBtnSelectList.Count-1)
                        {
                            m_iSelectDetailBtnIdx++;
                        }
                        _SetUIDetailBtnSelect(m_iSelectDetailBtnIdx);
                        __OnClickGroundBtn(m_BtnNameList[m_iSelectDetailBtnIdx]);
                    }
                    else
                    {
                        // Right on the grid steps one item forward and stops at the last item.
                        if (m_iSelectDetailItemsIdx < m_tvDetailItemsSelectList.Count - 1)
                        {
                            m_iSelectDetailItemsIdx++;
                        }
                        _SetUIDetailItemsSelect(m_iSelectDetailItemsIdx);
                    }

                }
                else if (m_bIsSelDetal)
                {

                }
                else
                {
                    // Right stops at the rightmost bin.
                    if (m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                    {
                        m_iSelectUIidx++;
                    }
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
            }
            else if (keyCode == 19)
            {
                if (getView.gameObject.activeSelf)
                {
                    return;
                }
                if (confirmView.gameObject.activeSelf)
                {
                    return;
                }
                if (m_DetailContainer.gameObject.activeSelf)
                {
                    if (m_bIsSelToggle == false)
                    {
                        // The grid is three items wide: up from the first row (index 0 to 2)
                        // returns focus to the type row, otherwise it moves back 3, so 5 becomes
                        // 2.
                        if (m_iSelectDetailItemsIdx < 3)
                        {
                            _SetUIDetailItemsSelect(-1);
                            m_bIsSelToggle = true;
                            _SetUIDetailBtnSelect(m_iSelectDetailBtnIdx);
                        }
                        else
                        {
                            m_iSelectDetailItemsIdx = m_iSelectDetailItemsIdx - 3;
                            _SetUIDetailItemsSelect(m_iSelectDetailItemsIdx);
                        }

                    }
                }
                else
                {
                    // Up from the bin row moves focus to the detail button; only the down key
                    // moves it back.
                    m_bIsSelDetal = true;
                    m_tvObjDetalBtnSelect.SetActive(true);
                    _SetUIButtonSelect(-1);
                }

            }
            else if (keyCode == 20)
            {
                if (getView.gameObject.activeSelf)
                {
                    return;
                }
                if (confirmView.gameObject.activeSelf)
                {
                    return;
                }
                else if (m_DetailContainer.gameObject.activeSelf)
                {
                    if (m_bIsSelToggle)
                    {
                        // Down enters the grid only when the current type has items, and starts at
                        // the first item.
                        if (m_tvDetailItemsSelectList.Count > 0)
                        {
                            m_bIsSelToggle = false;
                            _SetUIDetailBtnSelect(-1);
                            m_iSelectDetailItemsIdx = 0;
                            _SetUIDetailItemsSelect(0);
                        }
                    }
                    else
                    {
                        // Down moves 3 only if the result stays in the list: with 7 items index 3
                        // goes to 6, but index 4 stays because 4 is not below 7 - 3 = 4.
                        if (m_iSelectDetailItemsIdx < m_tvDetailItemsSelectList.Count - 3)
                        {
                            m_iSelectDetailItemsIdx = m_iSelectDetailItemsIdx + 3;
                        }
                        _SetUIDetailItemsSelect(m_iSelectDetailItemsIdx);

                    }

                }
                else
                {
                    // Down from the detail button returns focus to the bin that was selected
                    // before.
                    m_bIsSelDetal = false;
                    m_tvObjDetalBtnSelect.SetActive(false);
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
            }
        }

        /// <summary>
        /// TV replacement for dragging. It finds the first uncollected item of the given bin type,
        /// hides its slot and tweens dragObj from the slot to the bin button in 0.5 s; when the
        /// tween ends, CollectDragEndType scores the item. If no such item exists the bin plays
        /// Wrong. Both branches index modelDic[type], so that bin's model must have loaded.
        /// </summary>
        private void __TvCollectGarbage(int type)
        {
            // One TV drop at a time; the flag is cleared in the completion of the scale tween
            // inside CollectDragEndType.
            if (m_bIsDealing)
            {
                return;
            }
            bool _isHasData = false;
            for (int i = 0; i < proxy.garbageList.Count; i++)
            {
                int thisID = (int)proxy.garbageList[i];
                Rubbish_CNBean info = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(thisID);
                // Skips items already collected through TV and picks only a matching type, so the
                // later CollectDragEndType call takes its success branch.
                if (info.RubbishType == type && m_tvGarbageIdxisDealDic[i] == false)
                {
                    
                    _isHasData = true;
                    if (!dragObj.gameObject.activeSelf)
                    {
                        dragObj.gameObject.SetActive(true);
                    }

                    dragObj.sprite = garbageDic[i].sprite;
                    if (selectGarbage != null)
                    {
                        selectGarbage.color = new Color(1, 1, 1, 1);
                    }

                    garbageDic[i].color = new Color(1, 1, 1, 0);
                    selectGarbage = garbageDic[i];
                    dragObj.transform.rotation = selectGarbage.transform.rotation;
                    dragObj.transform.position = selectGarbage.transform.position;
                    // The callback captures the loop variable i; the break below stops the loop
                    // before i changes again, so i still holds this item's index when the tween
                    // finishes.
                    dragObj.transform.DOMove(m_tvGarbageDestPosDic[type], 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        CollectDragEndType(type, thisID);
                        m_tvGarbageIdxisDealDic[i] = true;
                    });

                    // Opens the bin while the item flies; Close follows the scale tween in
                    // CollectDragEndType. isOpenMouth stays false, so OnEndDrag does not close
                    // this bin.
                    isRight = true;
                    modelDic[type].Play("Open");
                    m_bIsDealing = true;

                    break;
                }
            }

            if (!_isHasData)
            {
                isRight = false;
                modelDic[type].Play("Wrong");
            }
        }
        /// <summary>
        /// Shows only the frame at idx; any out-of-range idx such as -1 hides all three.
        /// </summary>
        void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                if (i == idx)
                {
                    m_tvButtonSelectList[i].SetActive(true);
                }
                else
                {
                    m_tvButtonSelectList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same single-highlight rule, for the cancel and confirm frames.
        /// </summary>
        void _SetUIConfirmSelect(int idx)
        {
            for (int i = 0; i < m_tvConfirmSelectList.Count; i++)
            {
                if (i == idx)
                {
                    m_tvConfirmSelectList[i].SetActive(true);
                }
                else
                {
                    m_tvConfirmSelectList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same single-highlight rule, for the type button frames; -1 clears the row when focus
        /// moves to the grid.
        /// </summary>
        void _SetUIDetailBtnSelect(int idx)
        {
            for (int i = 0; i < m_tvDetailBtnSelectList.Count; i++)
            {
                if (i == idx)
                {
                    m_tvDetailBtnSelectList[i].SetActive(true);
                }
                else
                {
                    m_tvDetailBtnSelectList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same single-highlight rule, for the item frames of the current type.
        /// </summary>
        void _SetUIDetailItemsSelect(int idx)
        {
            for (int i = 0; i < m_tvDetailItemsSelectList.Count; i++)
            {
                if (i == idx)
                {
                    m_tvDetailItemsSelectList[i].SetActive(true);
                }
                else
                {
                    m_tvDetailItemsSelectList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Switches the music back to the current map's track from the Map table, destroys the
        /// model camera together with the bin models under modelRoot, and stops the voice queue
        /// before the UIBase teardown.
        /// </summary>
        public override void Destroy()
        {
            int mapId = OceanWorldManager.GetInstance().MapId;
            string bgMusicName = Utils.GetAssetName(ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(mapId).BackGroudMusic, AssetSuffixEnum.ogg);
            string bgAbName = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(mapId).BGMAbname;
            EventDispatcher.TriggerEvent("SettingEvent.PlayMusic", bgMusicName, bgAbName);
            GameObject.DestroyImmediate(cameraTrans.gameObject);
            AudioMultiPlay.StopMulSound();
            base.Destroy();
        }

        /// <summary>
        /// Attaches drag handlers that carry the item's table id and list index, then loads its
        /// sprite. An id of 0 is logged and replaced with 1001 before the lambdas capture it, so
        /// the handlers and the image both use 1001.
        /// </summary>
        private void InitGarbage(GameObject obj, int id, int index)
        {
            if (id == 0)
            {
                Debug.LogError("error!!!! id = 0");
                id = 1001;
            }
            EventTriggerListener.Get(obj).onDrag = (eventData) =>
            {
                OnDrag(eventData, id, index);
            };
            EventTriggerListener.Get(obj).onEndDrag = (eventData) =>
            {
                OnEndDrag(eventData, id, index);
            };
            EventTriggerListener.Get(obj).onBeginDrag = (eventData) =>
            {
                OnBeginDrag(eventData, id, index);
            };
            LoadImageTextrue(obj.GetComponent<Image>(), id);
        }

        /// <summary>
        /// Resolves a drop. It starts the cooldown, closes a bin that hover opened, clears
        /// currentType and hit-tests the release point: y between -1 and 5 and x in (-11,-6),
        /// (-2.5,2.5) or (6,11) pick bins 3, 1 and 2. A release at (0.5, 2) is scored against bin
        /// 1; a release at (4, 2) falls between zones and the item returns to its slot.
        /// </summary>
        void OnEndDrag(PointerEventData eventData, int id, int index)
        {
            // Nothing to drop if OnBeginDrag was refused or the item was already resolved.
            if (!dragObj.gameObject.activeSelf)
            {
                return;
            }
            if (UnityEngine.Input.touches.Length > 1)
            {
                return;
            }
            resetTime = Time.time + cd;
            // Closes the bin only if hover opened it; the drop result below decides what plays
            // next.
            if (isOpenMouth == true)
            {
                modelDic[currentType].Play("Close");
                isOpenMouth = false;
            }
            currentType = -1;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(cavs.transform as RectTransform, eventData.position, eventData.pressEventCamera, out pos);
            if (pos.y > -1 && pos.y < 5)
            {
                if (pos.x > -11 && pos.x < -6)
                {
                    CollectDragEndType(3, id);
                }
                else if (pos.x > -2.5f && pos.x < 2.5f)
                {
                    CollectDragEndType(1, id);
                }
                else if (pos.x > 6 && pos.x < 11)
                {
                    CollectDragEndType(2, id);
                }
                else
                {
                    // Missed every bin: the slot is shown again and the copy is hidden.
                    selectGarbage.color = new Color(1, 1, 1, 1);
                    dragObj.gameObject.SetActive(false);
                }
            }
            else
            {
                selectGarbage.color = new Color(1, 1, 1, 1);
                dragObj.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Ends the game after ten correct drops: calls proxy.ClearGarbageRequest, then opens the
        /// reward panel with a star count animation. The step is Value1 of config 103; with 20
        /// stars and a step of 5 the animation runs from 20 to 25, and in console mode from 15 to
        /// 20. When that animation ends, the callback turns the ocean camera back on and destroys
        /// this panel.
        /// </summary>
        private void CollectEnd()
        {
           
            proxy.ClearGarbageRequest();
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            UIData data = new UIData();
            RewardStarTweenData m_Data = new RewardStarTweenData();
            m_Data.startNum = roleDataProxy.CurRoleData().star;
            GlobalconfigBean globalconfigData = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(103);
            m_Data.endNum = roleDataProxy.CurRoleData().star + globalconfigData.Value1;
            if (AppConst.ConsoleGameMode)
            {
                m_Data.startNum = roleDataProxy.CurRoleData().star - globalconfigData.Value1;
                m_Data.endNum = roleDataProxy.CurRoleData().star;
            }

            m_Data.endCallBack = () =>
            {
                OceanWorldManager.GetInstance().ShowOceanCamera(true);
                EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.GarbageCollectPanel);
            };

            data.data = new object[] { m_Data };
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.RewardPanel, data);
        }

        /// <summary>
        /// Hover feedback during a drag that reacts only when the bin under the pointer changes.
        /// Leaving a bin that showed Open closes it and plays sound 150018. Entering a bin plays
        /// Open and 150016 if the item's RubbishType matches, or Wrong and 150017 if not; type -1
        /// means no bin and stops after the leave step.
        /// </summary>
        private void CollectDragType(int type, int id)
        {
            if (currentType == type)
            {
                return;
            }
            if (isRight == true)
            {
                // ContainsKey covers currentType -1 and a model that has not loaded yet; the enter
                // step below indexes modelDic directly, so the entered bin's model must be loaded.
                if (modelDic.ContainsKey(currentType))
                {
                    modelDic[currentType].Play("Close");
                }
                isRight = false;
                isOpenMouth = false;
                AudioFilesBean crabtureInfototure = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150018);
                EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", crabtureInfototure.AudioName + ".ogg", crabtureInfototure.AbName);
            }
            currentType = type;
            if (type == -1)
            {
                return;
            }
            Rubbish_CNBean info = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(id);
            if (info.RubbishType == type)
            {
                isRight = true;
                modelDic[type].Play("Open");
                isOpenMouth = true;
                AudioFilesBean cropripInfo = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150016);
                EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", cropripInfo.AudioName + ".ogg", cropripInfo.AbName);
            }
            else
            {
                isRight = false;
                modelDic[type].Play("Wrong");
                AudioFilesBean crapapnInfo = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150017);
                EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", crapapnInfo.AudioName + ".ogg", crapapnInfo.AbName);
            }
        }

        /// <summary>
        /// Speaks the bin's name. The localization key is (type + 270) * 1000, so type 1 uses
        /// 271000, type 2 uses 272000 and type 3 uses 273000.
        /// </summary>
        private void PlayRubbishSounds(int type)
        {
            int index = (type + 270) * 1000;
            string abSoundName = LocalizationConfig.GetInstance().GetVoiceAssetBundelWithLanguage(index);
            string voiceName = LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(index);
            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", voiceName, abSoundName);
        }

        /// <summary>
        /// Scores a drop of table id onto a bin type. On a match it counts the drop, ends the game
        /// at the tenth, hides the source slot, shows crab_flip and hands the image to tweenObj,
        /// which flies toward the bin and shrinks to 0.4 over 0.3 s. Only then does the bin close
        /// and m_bIsDealing clear. On a mismatch the slot reappears and the copy is hidden.
        /// </summary>
        private void CollectDragEndType(int type, int id)
        {
            Rubbish_CNBean info = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(id);
            if (info.RubbishType == type)
            {
                collectNum++;
                // CollectEnd runs before the animation below, so the tenth item still plays its
                // flight while CollectEnd's events fire.
                if (collectNum == 10)
                {
                    CollectEnd();
                }
                AudioFilesBean cravclickboardInfo = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150015);
                EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", cravclickboardInfo.AudioName + ".ogg", cravclickboardInfo.AbName);

                selectGarbage.gameObject.SetActive(false);

                isRight = false;
                // Random.Range(1, 3) with ints returns 1 or 2, which gives a tilt of -40 or 40
                // degrees.
                crab_flip.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(1, 3) * 80 - 120);
                // Turning crab_flip off and on again makes Unity run its enable callbacks again,
                // so components that react to enabling start over on each drop.
                crab_flip.gameObject.SetActive(false);
                crab_flip.gameObject.SetActive(true);

                Tween t = null;
                // tweenObj takes over the dragged image at the drop point so dragObj can be hidden
                // and reused at once.
                tweenObj.gameObject.SetActive(true);
                tweenObj.sprite = dragObj.sprite;
                tweenObj.SetNativeSize();
                tweenObj.transform.position = dragObj.transform.position;
                tweenObj.transform.rotation = dragObj.transform.rotation;

                dragObj.gameObject.SetActive(false);
                
                
                // DOPath with one waypoint moves from the current position to that point; x 0, 8.5
                // and -8.5 go with bins 1, 2 and 3, and crab_flip is placed over the same bin in
                // local units.
                if (type == 1)
                {

                    t = tweenObj.transform.DOPath(new Vector3[] { new Vector3(0, 4f, 0) }, 0.3f, PathType.CatmullRom, PathMode.Full3D);
                    crab_flip.localPosition = new Vector3(0, 150, 0);
                }
                else if (type == 2)
                {
                    t = tweenObj.transform.DOPath(new Vector3[] { new Vector3(8.5f, 4f, 0) }, 0.3f, PathType.CatmullRom, PathMode.Full3D);
                    crab_flip.localPosition = new Vector3(460, 150, 0);
                }
                else if (type == 3)
                {
                    t = tweenObj.transform.DOPath(new Vector3[] { new Vector3(-8.5f, 4f, 0) }, 0.3f, PathType.CatmullRom, PathMode.Full3D);
                    crab_flip.localPosition = new Vector3(-460, 150, 0);
                }

                t.SetEase(Ease.OutQuad);
                // t is reassigned, so the completion callback belongs to the scale tween; both
                // tweens last 0.3 s, so it fires when the flight also ends.
                t = tweenObj.transform.DOScale(0.4f, 0.3f);
                t.SetEase(Ease.OutQuad);
                t.OnComplete(() =>
                {
                    tweenObj.transform.localScale = Vector3.one;
                    tweenObj.gameObject.SetActive(false);
                    modelDic[type].Play("Close");
                    m_bIsDealing = false;
                });

                // Replays the bin button's DOTween animation from its start.
                tweenDic[type].DORestart();

                // Queues the bin's spoken name on TimerHeap with a delay of 800, so it follows the
                // drop sound, which plays at once.
                Core.TimerHeap.AddTimer(800, 0, () =>
                {
                    PlayRubbishSounds(type);
                });

                // Removes the id so the detail list shows only what is left; List.Remove drops the
                // first match only, so duplicate ids leave one per correct drop.
                if (m_GarbageList.Contains(id))
                {
                    m_GarbageList.Remove(id);
                }
            }               
            else
            {
                Debug.LogError("Color reset3");
                selectGarbage.color = new Color(1, 1, 1, 1);
                dragObj.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Starts a drag from a slot. It is refused during the cooldown after the last drop or
        /// while several fingers touch. Otherwise dragObj takes the slot's sprite, native size and
        /// rotation, the previous selection becomes visible again, and this slot goes to alpha 0 so
        /// the item looks lifted; dragObj's position is set by the first OnDrag.
        /// </summary>
        void OnBeginDrag(PointerEventData eventData, int id, int index)
        {
            if (resetTime > Time.time)
            {
                return;
            }
            if (UnityEngine.Input.touches.Length > 1)
            {
                return;
            }
            if (!dragObj.gameObject.activeSelf)
            {
                dragObj.gameObject.SetActive(true);
            }
            dragObj.sprite = garbageDic[index].sprite;
            dragObj.SetNativeSize();
            if (selectGarbage != null)
            {
                selectGarbage.color = new Color(1, 1, 1, 1);
            }
            garbageDic[index].color = new Color(1, 1, 1, 0);
            selectGarbage = garbageDic[index];
            dragObj.transform.rotation = selectGarbage.transform.rotation;
        }

        //处理 拖拽生成
        void OnDrag(PointerEventData eventData, int id, int index)
        {
            // Moves the copy to the pointer in canvas world space and reports the hovered bin with
            // the same zones as OnEndDrag; outside them type -1 closes any open bin.
            if (!dragObj.gameObject.activeSelf)
            {
                return;
            }
            if (UnityEngine.Input.touches.Length > 1)
            {
                return;
            }
            RectTransformUtility.ScreenPointToWorldPointInRectangle(cavs.transform as RectTransform, eventData.position, eventData.pressEventCamera, out pos);
            dragObj.transform.position = pos;
            if (pos.y > -1 && pos.y < 5)
            {
                Rubbish_CNBean info = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(id);
                if (pos.x > -11 && pos.x < -6)
                {
                    CollectDragType(3, id);
                }
                else if (pos.x > -2.5f && pos.x < 2.5f)
                {
                    CollectDragType(1, id);
                }
                else if (pos.x > 6 && pos.x < 11)
                {
                    CollectDragType(2, id);
                }
                else
                {
                    CollectDragType(-1, id);
                }
            }
            else
            {
                CollectDragType(-1, id);
            }
        }

        /// <summary>
        /// Loads sprite "{id}.png" from bundle maps_tropic01_icon_garbage asynchronously. The image
        /// gets its sprite and native size and becomes active only in the callback, so a caller
        /// that resizes earlier, such as the SetNativeSize in __OnClickItemById, acts on the
        /// previous sprite.
        /// </summary>
        private void LoadImageTextrue(Image image, int id)
        {
            string spriteName = id + ".png";
            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<Sprite>(spriteName, "maps_tropic01_icon_garbage",sprite=> {
                image.sprite = sprite;
                image.SetNativeSize();
                image.gameObject.SetActive(true);
            });
        }


        //垃圾详情控制
        #region Detail
        void __GarbageDetail()
        {
            // Groups the remaining items by RubbishType into m_DetailGarbageDic, storing each
            // RubbishID. It reads m_GarbageList, so collected items are left out; items of types
            // 1, 3 and 1 give type 1 two ids and type 3 one id.
            m_DetailGarbageDic.Clear();
            for (int i = 0; i < m_GarbageList.Count; i++)
            {
                int dataId = m_GarbageList[i];
                Rubbish_CNBean info = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(dataId);
                int rubbishId = info.RubbishID;
                int type = info.RubbishType;
                if (m_DetailGarbageDic.ContainsKey(type) == false)
                {
                    List<int> _idList = new List<int>();
                    _idList.Add(rubbishId);
                    m_DetailGarbageDic.Add(type, _idList);
                }
                else
                {
                    m_DetailGarbageDic[type].Add(rubbishId);
                }
            }
        }

        /// <summary>
        /// Switches the listed items to another type button; the same button again does nothing.
        /// Turning off the old button also hides all rows before the new one rebuilds them.
        /// </summary>
        void __OnClickGroundBtn(int index)
        {
            if (m_CurrBtnIndex == index)
            {
                return;
            }
            __DetailClickBtnState(m_CurrBtnIndex, false);
            __DetailClickBtnState(index, true);
        }

        /// <summary>
        /// Sets the highlight child "1" of the named button; on selection it also rebuilds the rows
        /// and speaks the type. m_CurrBtnIndex changes only when the name is found, so an unknown
        /// index or 0 leaves it as it was.
        /// </summary>
        void __DetailClickBtnState(int index, bool state)
        {
            Button btn = null;
            if (m_GroundBtnDic.TryGetValue(index, out btn))
            {
                m_CurrBtnIndex = index;
                GameObject sel = btn.transform.Find("1").gameObject;
                sel.SetActive(state);
            }
            if (state)
            {
                __GetDiffGarbegIdList();
                __PlayTypeSound(index);
            }
            else
            {
                __HideGarbage();
            }
        }

        /// <summary>
        /// Looks up the RubbishBox row by the button name, so button names also serve as RubbishBox
        /// ids.
        /// </summary>
        void __PlayTypeSound(int index)
        {
            RubbishBoxBean info = ExcelParser.DataMgrBase<RubbishBoxMgr>.instance.GetDataById(index);
            string audioName = Utils.GetAssetName(info.RubbishVoice, AssetSuffixEnum.ogg);
            string abName = info.AbName;
            Debug.Log(index+ " audioName:" + audioName +" abName:"+ abName);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", audioName, abName);
        }

        /// <summary>
        /// Uses the voice from the Chinese table by default and the English table row when the
        /// current language is EN; the EN voice name is passed as stored, without
        /// Utils.GetAssetName.
        /// </summary>
        void __PlayRubbishSound(int id)
        {
            Rubbish_CNBean info = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(id);
            string audioName = Utils.GetAssetName(info.RubbishVoice, AssetSuffixEnum.ogg);
            string abName = info.AbName;

            if (m_LanguageDefine == LanguageDefine.EN)
            {
                Rubbish_ENBean info1 = ExcelParser.DataMgrBase<Rubbish_ENMgr>.instance.GetDataById(id);
                audioName = info1.RubbishVoice;
                abName = info1.AbName;
            }
            Debug.Log(id + " audioName:" + audioName + " abName:" + abName);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", audioName, abName);
        }

        /// <summary>
        /// Fills the grid for the current type: the button name minus 100 is the RubbishType, so
        /// button 102 lists type 2. Existing children of m_ItemContent are reused in order and new
        /// rows are cloned only past them, so the pool only grows and spare rows stay hidden by
        /// __HideGarbage. The frame and id lists are rebuilt in grid order for TV input, with no
        /// row highlighted.
        /// </summary>
        void __GetDiffGarbegIdList()
        {
            m_tvDetailItemsSelectList.Clear();
            m_tvDetailItemsIdList.Clear();
            
            List<int> idTempList = new List<int>();
            int garbageType = m_CurrBtnIndex - 100;
            // Names below 100 select nothing and leave both lists empty.
            if (garbageType < 0)
            {
                return;
            }
            if (m_DetailGarbageDic.TryGetValue(garbageType, out idTempList))
            {
                Debug.Log("idTempList.Count:" + idTempList.Count);
                int haveCtn = m_ItemContent.childCount;
                for (int i = 0; i < idTempList.Count; i++)
                {
                    int rubbishId = idTempList[i];
                    Transform item = null;
                    if (i >= haveCtn)
                    {
                        item = __CloneItem(rubbishId);
                        item.SetParent(m_ItemContent);
                        item.localScale = Vector3.one;
                    }
                    else
                    {
                        item = m_ItemContent.GetChild(i);
                        item.gameObject.SetActive(true);
                    }
                    __SetItemData(item, rubbishId, garbageType);

                    m_tvDetailItemsSelectList.Add(item.Find("Select").gameObject);
                    m_tvDetailItemsIdList.Add(rubbishId);
                }
            }

            m_iSelectDetailItemsIdx = 0;
            _SetUIDetailItemsSelect(-1);
        }

        /// <summary>
        /// Instantiates the template row. Its click reads the row's current name, so a reused row
        /// reports whichever id __SetItemData gave it last.
        /// </summary>
        Transform __CloneItem(int rubbishId)
        {
            Transform tempItem = GameObject.Instantiate(m_Detialtem).transform;
            tempItem.localScale = Vector3.one;
            tempItem.localPosition = Vector3.zero;
            tempItem.gameObject.SetActive(true);
            Button btn = tempItem.GetComponent<Button>();
            btn.onClick.AddListener(() =>
            {
                __DetailItemClick(tempItem);
            });

            return tempItem;
        }

        /// <summary>
        /// Names the row after rubbishId, which __DetailItemClick reads back, and shows the Bg
        /// child whose name equals type - 1 ("1" for type 2). The label holds the English and
        /// Chinese names on two lines, or only the English name in EN.
        /// </summary>
        void __SetItemData(Transform target, int rubbishId, int type)
        {
            target.name = rubbishId.ToString();
            int bgName = type - 1;
            Transform bgs = target.Find("Bg");
            for (int i = 0; i < bgs.childCount; i++)
            {
                GameObject bg = bgs.GetChild(i).gameObject;
                int index = int.Parse(bg.name);
                if (bgName == index)
                {
                    bg.SetActive(true);
                }
                else
                {
                    bg.SetActive(false);
                }
            }

            Image img = target.Find("Img").GetComponent<Image>();
            Text detail = target.Find("Detail").GetComponent<Text>();
            Rubbish_CNBean info = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(rubbishId);
            Rubbish_ENBean info1 = ExcelParser.DataMgrBase<Rubbish_ENMgr>.instance.GetDataById(rubbishId);
            string nameCh = string.Empty;
            string nameEn = string.Empty;
            nameCh = info.RubbishName;
            nameEn = info1.GarbageName;
            string vaule = nameEn + "\n" +nameCh;
            if (m_LanguageDefine == LanguageDefine.EN)
            {
                vaule = nameEn;
            }
            LoadImageTextrue(img, rubbishId);
            // SetNativeSize in the load callback changes the size, not the scale, so the 0.7 scale
            // stays.
            img.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            detail.text = vaule;
        }

        void __DetailItemClick(Transform target)
        {
            int rubbishId = int.Parse(target.name);
            __OnClickItemById(rubbishId);
        }

        /// <summary>
        /// Opens the large preview: it scales up over 0.5 s, speaks the item, then scales down
        /// starting 2 s after the call and hides the view, about 2.5 s in all. Further clicks are
        /// ignored while the preview is visible.
        /// </summary>
        void __OnClickItemById(int rubbishId)
        {
            if (m_GarbageShow.gameObject.activeSelf)
            {
                return;
            }
            m_GarbageShow.gameObject.SetActive(true);
            LoadImageTextrue(m_GarbageImage, rubbishId);
            m_GarbageImage.SetNativeSize();
            Tween tw1 = m_Garbage.DOScale(Vector3.one, m_GarbageShowTime);
            tw1.OnComplete(() =>
            {
                __PlayRubbishSound(rubbishId);
            });
            Rubbish_CNBean info = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(rubbishId);
            m_GarbageNameText.text = info.RubbishName;
            Tween tw = m_Garbage.DOScale(Vector3.zero, m_GarbageShowTime).SetDelay(m_GarbageShowDetalTime);
            tw.OnComplete(() =>
            {
                m_GarbageShow.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Toggles the detail popup. It is refused while dragObj is active, that is during a drag
        /// or a TV flight. Opening regroups the remaining items, selects the first type button and
        /// tweens the container to the centre and full size over 0.5 s.
        /// </summary>
        void __OnClickDetailBtn()
        {
            Debug.Log("__OnClickDetailBtn");
            if (dragObj.gameObject.activeSelf)
            {
                return;
            }
            if (m_DetailContainer.gameObject.activeSelf)
            {
                __OnClickPopViewBg();
                return;
            }
            // Reset to none so __OnClickGroundBtn does not return early for the first button.
            m_CurrBtnIndex = 0;
            __GarbageDetail();
            m_iSelectDetailBtnIdx = 0;
            m_bIsSelToggle = true;
            _SetUIDetailBtnSelect(m_iSelectDetailBtnIdx);
            __OnClickGroundBtn(m_BtnNameList[0]);

            m_DetailContainer.gameObject.SetActive(true);
            m_DetailContainer.DOLocalMove(Vector3.zero, m_ChangeTime);
            m_DetailContainer.DOScale(Vector3.one, m_ChangeTime);
        }

        /// <summary>
        /// Hides every pooled row; the rows are kept for reuse.
        /// </summary>
        void __HideGarbage()
        {
            int haveCtn = m_ItemContent.childCount;
            for (int i = 0; i < haveCtn; i++)
            {
                GameObject obj = m_ItemContent.GetChild(i).gameObject;
                obj.SetActive(false);
            }
        }

        /// <summary>
        /// Closes the popup: it scales to zero and moves back to the position saved in Init over
        /// 0.5 s, then hides the container, clears the type highlight and rows, and sets the
        /// current button back to none.
        /// </summary>
        void __OnClickPopViewBg()
        {
            Tween tw = m_DetailContainer.DOScale(Vector3.zero, m_ChangeTime);
            tw.OnComplete(() =>
            {
                m_DetailContainer.gameObject.SetActive(false);
                __DetailClickBtnState(m_CurrBtnIndex, false);
                m_CurrBtnIndex = 0;
                __HideGarbage();
            });
            m_DetailContainer.DOLocalMove(m_DetailContainerVec, m_ChangeTime);
        }
        #endregion

    }
}
