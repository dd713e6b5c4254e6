/*
 * Shows a handbook creature with the foods it eats, then hands off to the eating panel. Show loads
 * the area background and the creature model separately, renders the model through the panel's own
 * camera into a RenderTexture on a RawImage, and plays a teaching voice clip. Once the clip
 * callback has fired and every food model has been loaded into a bubble component, it waits the
 * clip length, then moves one food bubble every 3.5 s from its UI start point to the creature.
 * When the highest-index bubble finishes, a 1 s timer hides this panel and opens
 * HandbookEat4PlantPanel. Timer ids and bubble components are kept so Destroy can cancel and
 * release them.
 */
using Core;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace UI
{
    [Hotfix]

    public class HandbookFood4PlantPanel : HandbookPanelBase
    {
        private int m_foodIndex;
        private GameObject m_fishModelObj;

        /// <summary>
        /// Food creature ids from GetFoodList; position i here pairs with start point i, name text
        /// i and fpcList key i, so there must be no more foods than start points.
        /// </summary>
        private List<int> m_handbookFoodList = new List<int>();
        private List<GameObject> m_fishModelObjList = new List<GameObject>();
        /// <summary>
        /// Keyed by food index. An entry is added only when that bubble's Init callback fires, so
        /// Count reaches the food count only after every food has loaded.
        /// </summary>
        Dictionary<int, Food4PlantBubbleMoveComp> fpcList = new Dictionary<int, Food4PlantBubbleMoveComp>();
        private Transform m_uiBubblEff;

        private Text m_descText;
        private Transform m_fishNameNodeTrans;
        private Transform m_fishEnNameNode;
        private Transform m_fishChNameNode;
        private Text m_fishEnNameText;
        private Text m_fishChNameText;

        private AudioSource m_audioSource;

        private RawImage m_modelRawImg;
        private Transform m_bgNode;

        GameObject m_fishRoot;

        /// <summary>
        /// Built in Init as two parallel lists from the children point_0, point_1, …, each of which
        /// must have a foodNameText child.
        /// </summary>
        List<Transform> m_foodStartPosList = new List<Transform>();
        List<Text> m_foodNameText = new List<Text>();

        Transform m_backBtnTrans;
        Button m_backBtn;

        /// <summary>
        /// Time.time of the last press that started the button wiggle. It starts at 0, so a press
        /// within the first 2.5 s of Time.time goes straight to the exit branch.
        /// </summary>
        float clickTime;

        /// <summary>
        /// Every timer id scheduled by this panel; Destroy passes each one to TimerHeap.DelTimer.
        /// </summary>
        private List<uint> timerList = new List<uint>();

        public HandbookFood4PlantPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_handbookfood4plantpanel";
            AssetName = "HandbookFood4PlantPanel.prefab";
            HideNeedDestory = true;
        }

        /// <summary>
        /// All children are found by fixed paths. If a point_i child is missing, Find returns null
        /// and the next Find on it throws a NullReferenceException.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            m_curPanelType = HandbookPanelType.FoodPanel;
            m_bgNode = Transform.Find("bgNode");
            m_uiBubblEff = Transform.Find("foodpoint/toushi");
            m_descText = Transform.Find("desc").GetComponent<Text>();
            m_fishNameNodeTrans = Transform.Find("fishNameNode");
            m_fishEnNameNode = m_fishNameNodeTrans.Find("enName");
            m_fishChNameNode = m_fishNameNodeTrans.Find("chName");

            m_audioSource = this.Transform.GetComponent<AudioSource>();
            m_modelRawImg = Transform.Find("modelRawImg").GetComponent<RawImage>();
            // Common parent for the creature and food objects, so Destroy can remove them all at
            // once.
            m_fishRoot = new GameObject("HandbookCreatureRoot");
            m_fishRoot.transform.SetParent(Transform);

            m_backBtnTrans = Transform.Find("back_btn");
            m_backBtn = m_backBtnTrans.GetComponent<Button>();
            m_backBtn.onClick.AddListener(OnClickPuzzleBack);
            Transform foodStartPointTran = Transform.Find("foodStartPoint");
            for (int i = 0; i < foodStartPointTran.childCount; i++)
            {
                Transform tmpChild = foodStartPointTran.Find("point_" + i);
                m_foodStartPosList.Add(tmpChild);
                Text tmpFoodText = tmpChild.Find("foodNameText").GetComponent<Text>();
                m_foodNameText.Add(tmpFoodText);
            }
        }

        private void OnClickPuzzleBack()
        {
            PlayBtnAudio();


            // Leaving takes two presses. A press 2.5 s or more after the last accepted one only
            // wiggles the button: it rotates to -90 over 1 s, to -45 from 0.8 s and back to 0 from
            // 1.6 s, ending at 2.4 s. A later press within 2.5 s exits. Example: press at t=10
            // wiggles; press at 11.2 exits (1.2 < 2.5); press at 13 would wiggle again.
            if (UnityEngine.Time.time - clickTime >= 2.5f)
            {
                clickTime = UnityEngine.Time.time;
                Tween tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, -90), 1).SetEase(Ease.OutBack).SetId("btnTween");
                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, -45), 0.8f).SetDelay(0.8f).SetEase(Ease.OutQuad).SetId("btnTween");
                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, 0), 0.8f).SetDelay(1.6f).SetEase(Ease.OutQuad).SetId("btnTween");
            }
            else
            {
                // Stops any rotation still running under the shared "btnTween" id before the panel
                // is hidden.
                DOTween.Kill("btnTween");
                UIData uidata = new UIData();
                uidata.needHidePanelList = new List<PanelType>() { PanelType.HandbookFood4PlantPanel };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.PracticeMainPanel, uidata);

                // The exit path calls FailPutDot, while the completed feeding flow calls
                // FinishPutDot in OnBoomComplete.
                FailPutDot();
            }
        }

        protected override void InitModelCameraData()
        {
            base.InitModelCameraData();
            // SetCameraRenTexture later points this camera at the RenderTexture shown on
            // m_modelRawImg.
            m_modelCamera = Transform.Find("ModelCam").GetComponent<Camera>();
        }

        public override void EnterAnimation(Action onComplete)
        {
            base.EnterAnimation(onComplete);
            // With From(), the name node starts 500 units above and the description 500 below, and
            // both slide back to their laid-out positions.
            m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 500, 0), 0.5f).From();
            m_descText.gameObject.transform.DOBlendableLocalMoveBy(new Vector3(0, -500, 0), 0.5f).From();
        }

        void HideAnimation()
        {
            // Moves the same two nodes out by the offsets that EnterAnimation slides them in from.
            // Blendable moves can add to tweens already running on the same transform.
            m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 500, 0), 0.5f);
            m_descText.gameObject.transform.DOBlendableLocalMoveBy(new Vector3(0, -500, 0), 0.5f);
        }

        public override void OnUpdate(float deltaTime)
        {
        }

        public override void Destroy()
        {
            // The texture was created with new in CreateAdaptiveRenTexture, so it is destroyed
            // here by hand.
            if (m_rTexture != null)
            {
                UnityEngine.Object.Destroy(m_rTexture);
            }
            foreach (var timer in timerList)
            {
                TimerHeap.DelTimer(timer);
            }
            foreach (var fpc in fpcList.Values)
            {
                fpc.Release();
            }
            UnityEngine.Object.Destroy(m_fishRoot);
            base.Destroy();
        }


        [DoNotGen]
        private RenderTexture m_rTexture;
        public override void Show(UIData data, Action showCallback)
        {
            // data.data[0] must hold the creature id as a boxed int.
            m_handbookId = (int)data.data[0];

            // The panel becomes active and showCallback runs only after the background has loaded.
            // This runs separately from the model load below, so either may finish first.
            LoadBgModel(m_handbookId, () =>
            {
                EnterAnimation(null);
                GameObject.SetActive(true);
                if (showCallback != null)
                    showCallback();
            });

            string assetName = Common.Utils.GetAssetName(CreatureParse.GetModel(m_handbookId) + "_samesize", AssetSuffixEnum.prefab);
            string bundleName = CreatureParse.GetSamesizePrefabAbName(m_handbookId);
            ResourceLoader.ResourceManagerNew loader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            loader.LoadAssetAsync<GameObject>(assetName, bundleName, (tempPrefab) =>
            {
                GameObject fishModelObj = UnityEngine.Object.Instantiate(tempPrefab);
                InitShowModelScaleAndAngle(fishModelObj, m_handbookId);
                ChangeMatShader(m_handbookId, fishModelObj);
                SetCameraRenTexture();
                SetFishName();

                // Must be assigned before __InitHandbookFoodFish and OnFeedSoundComplete, which
                // index into it.
                m_handbookFoodList = GetFoodList(m_handbookId);

                InitModelPos(fishModelObj);
                string voice = CreatureParse.GetFoodTeachVoice(m_handbookId);

                string voiceAB = CreatureParse.GetFoodTeachVoiceAB(m_handbookId);

                PlaySoundCb(voice, voiceAB, m_audioSource, clipLen =>
                {
                    // The feeding sequence needs both the voice callback and all food bubbles
                    // ready. The timer then waits clipLen * 1000 before the first bubble moves.
                    __InitHandbookFoodFish(fishModelObj, () =>
                    {
                        uint timer = TimerHeap.AddTimer((uint)(clipLen * 1000), 0, () =>
                        {
                            OnFeedSoundComplete(fishModelObj);
                        });
                        this.timerList.Add(timer);
                    });
                });

                StartPutDot();
            });
        }



        /// <summary>
        /// Timer i fires i * interval after the voice ends, and each move lasts showTime / 1000 = 3
        /// s. Example with 3 foods: moves start at 0, 3500 and 7000, so they never overlap. The
        /// index is passed as the timer argument para, so each callback gets its own value. The end
        /// position is read when each timer fires, not up front.
        /// </summary>
        private void OnFeedSoundComplete(GameObject fishModelObj)
        {
            uint interval = 3500;
            uint showTime = 3000;
            uint preGetTime = 1500;

            for (int i = 0; i < fpcList.Count; i++)
            {
                uint timer = TimerHeap.AddTimer((uint)(i * interval), 0, (para) =>
                {
                    int tempIndex = para;
                    PlayNameAudio(m_handbookFoodList[tempIndex], m_audioSource);
                    float duration = showTime / 1000f;
                    Vector3 fdEndPos = GetFoodEndPos(fishModelObj);
                    //食物icon失效
                    m_foodNameText[tempIndex].gameObject.SetActive(false);
                    fpcList[tempIndex].StartMove(tempIndex, duration, fdEndPos, () =>
                    {
                        PlayAudioByEfectSound(HandbookAudioBox.BubbleBoom, AssetSuffixEnum.ogg);
                        // Only the completion of the highest-index move starts the switch to the
                        // next panel. With 3 foods that is about 10 s after the voice ends, plus
                        // the 1 s in OnBoomComplete.
                        if (tempIndex == fpcList.Count - 1)
                        {
                            OnBoomComplete();
                        }
                    });
                }, i);
                this.timerList.Add(timer);
            }
        }

        private void InitModelPos(GameObject go)
        {
            // The model is wrapped in a center parent, which is placed at GetFishModelCenterPos
            // and then put under m_fishRoot.
            GameObject centerObj = SetCenterParent(go);
            centerObj.transform.position = GetFishModelCenterPos();
            centerObj.transform.SetParent(m_fishRoot.transform);
        }

        /// <summary>
        /// Loads one bubble per food. Each bubble gets its name text, a separate GameObject with
        /// Food4PlantBubbleMoveComp, and its start point. cb runs once, from whichever Init
        /// callback brings fpcList.Count up to the food count. With an empty food list cb never
        /// runs, so the feeding sequence never starts.
        /// </summary>
        private void __InitHandbookFoodFish(GameObject fishModelObj, Action cb)
        {
            for (int i = 0; i < m_handbookFoodList.Count; i++)
            {
                // The lambdas run after the loop has ended, and a for-loop variable is shared
                // across iterations, so each iteration copies its own index.
                int tempIndex = i;
                //食物icon名字设置
                m_foodNameText[i].text = CreatureParse.GetName(m_handbookFoodList[i]);

                string assetName = Common.Utils.GetAssetName(CreatureParse.GetModel(m_handbookFoodList[i]) + "_samesize", AssetSuffixEnum.prefab);
                string bundleName = CreatureParse.GetSamesizePrefabAbName(m_handbookFoodList[i]);
                Action<UnityEngine.GameObject> tempAction = (tempPrefab) =>
                {
                    GameObject foodTmpObj = UnityEngine.Object.Instantiate(tempPrefab);
                    ChangeMatShader(m_handbookFoodList[tempIndex], foodTmpObj);
                    GameObject go = new GameObject("foodfish_" + tempIndex);
                    Food4PlantBubbleMoveComp fdCmp = go.AddComponent<Food4PlantBubbleMoveComp>();
                    go.transform.SetParent(m_fishRoot.transform);
                    Vector3 pos = m_foodStartPosList[tempIndex].transform.position;
                    //初始位置
                    fdCmp.Init(m_handbookFoodList[tempIndex], foodTmpObj, pos, this, () =>
                    {
                        this.fpcList.Add(tempIndex, fdCmp);
                        if (cb != null && this.fpcList.Count == m_handbookFoodList.Count)
                        {
                            cb();
                        }
                    });
                };
                ResourceLoader.ResourceManagerNew resMgr = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
                resMgr.LoadAssetAsync<GameObject>(assetName, bundleName, (tempPrefab) =>
                {
                    // If a food prefab fails to load, the displayed creature's own samesize prefab
                    // is loaded in its place, so the bubble still exists and the ready count can
                    // still be reached.
                    if (tempPrefab == null)
                    {
                        string tmpAssetName = CreatureParse.GetModel(this.m_handbookId) + "_samesize.prefab";
                        (string, string) tmpAssetNameAndBundle;
                        tmpAssetNameAndBundle.Item1 = tmpAssetName;
                        tmpAssetNameAndBundle.Item2 = CreatureParse.GetSamesizePrefabAbName(this.m_handbookId);
                        resMgr.LoadAssetAsync<GameObject>(tmpAssetName, tmpAssetNameAndBundle.Item2, tempAction);
                    }
                    else
                    {
                        tempAction(tempPrefab);
                    }
                });
            }
        }

        private Vector3 GetFoodStartPos(int index)
        {
            Transform startPointTrans = m_foodStartPosList[index];
            // Maps the UI start point into the model camera's world space.
            return UI2ModelCameraWorldPos(startPointTrans.position);
        }

        private Vector3 GetFoodEndPos(GameObject showObj)
        {
            // The end point is the point on the creature's BoxCollider bounds nearest the model
            // camera, so bubbles stop on the side facing the viewer. Without a BoxCollider it
            // returns Vector3.zero, the world origin.
            BoxCollider box = showObj.GetComponent<BoxCollider>();
            Vector3 closestPoint = Vector3.zero;
            if (box != null)
            {
                closestPoint = box.bounds.ClosestPoint(m_modelCamera.transform.position);
            }
            return closestPoint;
        }

        private void OnBoomComplete()
        {
            // Waits 1000 after the last bubble bursts, then opens the eat panel with the same
            // creature id and hides this one.
            uint timer = TimerHeap.AddTimer(1000, 0, () =>
             {
                 FinishPutDot();
                 UIData uiData = new UIData();
                 uiData.data = new object[] { m_handbookId };
                 uiData.needHidePanelList = new List<PanelType>() { PanelType.HandbookFood4PlantPanel };
                 EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.HandbookEat4PlantPanel, uiData);
             });
            this.timerList.Add(timer);
        }

        private void SetFishName()
        {
            // Only the name node for the current language is shown, and both nodes get the same
            // CreatureParse.GetName text. Languages other than CN and EN leave both nodes as they
            // are in the prefab.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                m_fishChNameNode.gameObject.SetActive(true);
                m_fishEnNameNode.gameObject.SetActive(false);

                OceanCreatureDes_zh_CNBean chDesData = OceanCreatureDes_zh_CNMgr.instance.GetDataById(m_handbookId);
                OceanCreatureDes_enBean enDesData = OceanCreatureDes_enMgr.instance.GetDataById(m_handbookId);
                m_fishChNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(m_handbookId);
            }
            else if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                m_fishChNameNode.gameObject.SetActive(false);
                m_fishEnNameNode.gameObject.SetActive(true);
                OceanCreatureDes_enBean enDesData = OceanCreatureDes_enMgr.instance.GetDataById(m_handbookId);
                m_fishEnNameNode.Find("name").GetComponent<Text>().text  =CreatureParse.GetName(m_handbookId);
            }

        }

        private void InitModel(GameObject go, int creatureId)
        {
            // Plants keep a zero rotation; other creatures are turned -90° about Y. Both take
            // their scale from GetScale.
            if (IsPlant(creatureId))
            {
                go.transform.localScale = GetScale(creatureId);
                go.transform.eulerAngles = Vector3.zero;
            }
            else
            {
                go.transform.localScale = GetScale(creatureId);
                go.transform.eulerAngles = new Vector3(0, -90, 0);
            }
        }

        private void SetCameraRenTexture()
        {
            RenderTexture rTexture = CreateAdaptiveRenTexture();
            this.m_rTexture = rTexture;//rTexture需要在界面关闭时销毁，所以要赋值给成员变量
            m_modelCamera.targetTexture = rTexture;
            m_modelRawImg.texture = rTexture;
            m_modelRawImg.SetNativeSize();
        }

        /// <summary>
        /// The texture matches the UI canvas size truncated to ints, for example 1920×1080, with a
        /// 24-bit depth buffer. SetNativeSize then makes the RawImage the same size.
        /// </summary>
        private RenderTexture CreateAdaptiveRenTexture()
        {
            Canvas canvas = TSingletonM<UIManager>.GetInstance().Canvas;
            RectTransform canvasTransform = canvas.GetComponent<RectTransform>();
            int width = (int)canvasTransform.sizeDelta.x;
            int height = (int)canvasTransform.sizeDelta.y;
            RenderTexture rTexture = new RenderTexture(width, height, 24);
            return rTexture;
        }



        /// <summary>
        /// 加载生物、展品所在区域的背景场景
        /// </summary>
        /// <param name="handbookId"></param>
        private void LoadBgModel(int handbookId, Action callbackFun)
        {
            // The background is chosen by the creature's Area1. It is placed at the world origin
            // with no rotation and unit scale under m_bgNode.
            OceanCreatureBean creatureBean = OceanCreatureMgr.instance.GetDataById(handbookId);
            OceanCreatureAreaBean bgBean = OceanCreatureAreaMgr.instance.GetDataById(creatureBean.Area1);
            GeneratePrefab(bgBean.AreaImage, bgBean.AreaImageAbname, (obj) =>
            {
                obj.transform.SetParent(this.m_bgNode);
                obj.transform.position = Vector3.zero;
                obj.transform.rotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                SetBgCameraDepth(obj);
                if (callbackFun != null)
                {
                    callbackFun();
                }
            });
        }

        private void SetBgCameraDepth(GameObject bgArea)
        {
            // Needs a child named "Camera" on the background prefab; its depth is set to 1.
            Camera camera = bgArea.transform.Find("Camera").GetComponent<Camera>();
            camera.depth = 1;
        }



        private void GeneratePrefab(string prefabName, string abName, Action<GameObject> callbackFun)
        {
            // ".prefab" is appended here. If the load returns null, callbackFun never runs, so in
            // Show the panel is never activated.
            string assetName = prefabName + ".prefab";
            ResourceLoader.ResourceManagerNew loader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            loader.LoadAssetAsync<GameObject>(assetName, abName, (tempPrefab) =>
            {
                if (tempPrefab == null)
                    return;
                GameObject prefab = UnityEngine.Object.Instantiate(tempPrefab);
                callbackFun?.Invoke(prefab);
            });
        }

        public void PlayEnterAnimaiton()
        {

        }

        #region CreatureConfigJson

        /// <summary>
        /// 根据生物ID获取生物缩放比例
        /// </summary>
        /// <param name="handbookId"></param>
        /// <returns></returns>
        private Vector3 GetScale(int handbookId)
        {
            // Plants keep scale 1; all other creatures are scaled by 0.6.
            if (IsPlant(handbookId))
            {
                return Vector3.one;
            }
            return Vector3.one * 0.6f;
        }

        #endregion

        private void RefreshDesc(string descText = "")
        {
            // Unity's bool conversion is false for a destroyed Text as well as null.
            if (m_descText)
            {
                m_descText.text = descText;
            }
        }


        /// <summary>
        /// Joins the food names with a full-width comma. Example: foods A, B, C give "A，B，C". A
        /// null or empty list logs an error and returns an empty string.
        /// </summary>
        private string GetFishFood(List<int> foodList)
        {
            if (foodList == null || foodList.Count == 0)
            {
                UnityEngine.Debug.LogError("目标生物食物列表为空");
                return string.Empty;
            }
            string tmpName = CreatureParse.GetName(foodList[0]);
            for (int i = 1; i < foodList.Count; i++)
            {
                tmpName += "，" + CreatureParse.GetName(foodList[i]);
            }
            return tmpName;
        }

        #region 旧脚本

        /// <summary>
        /// Collects up to three food ids in the order Food1, Food2, Food3, skipping any that are
        /// not positive. Example: Food1=12, Food2=0, Food3=7 gives [12, 7], so food 7 uses start
        /// point 1.
        /// </summary>
        List<int> GetFoodList(int handbookId)
        {
            List<int> temList = new List<int>();
            OceanCreatureBean oceanCreatureBean = OceanCreatureMgr.instance.GetDataById(handbookId);
            if (oceanCreatureBean.Food1 > 0)
            {
                temList.Add(oceanCreatureBean.Food1);
            }
            if (oceanCreatureBean.Food2 > 0)
            {
                temList.Add(oceanCreatureBean.Food2);
            }
            if (oceanCreatureBean.Food3 > 0)
            {
                temList.Add(oceanCreatureBean.Food3);
            }
            return temList;
        }

        #endregion
    }
}
