/*
 * Plays a short teaching scene: a fish model swims left to right past up to three food plates,
 * rendered by the panel's model camera into a RawImage. Show reads a creature id and model from
 * UIData and sets up the render texture. It loads the background and food models asynchronously,
 * then starts a DOTween sequence that moves the fish. While the fish moves, OnUpdate watches its
 * food point and eats each plate in turn with sound and a bubble effect. When the sequence ends,
 * the food models are destroyed and a fresh fish model is loaded and passed on to
 * HandBookEatPanel.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ResourceLoader;
using Core;

namespace UI
{
    /// <summary>
    /// Panel type FoodPanel; its own back button needs two presses within 2.5 seconds to leave.
    /// </summary>
    public class HandbookFoodPanel : HandbookPanelBase
    {
        //当前吃食物的索引
        private int m_foodIndex;
        //鱼移动到的左边位置
        private Vector3 m_fishModelLeftPos;
        //鱼移动到的右侧位置
        private Vector3 m_fishModelRightPos;
        //鱼移动到的中心位置
        private Vector3 m_fishModelCenterPos;
        /// <summary>
        /// The model handed in through Show; PlayMoveTween moves it and replaces its position.
        /// </summary>
        private GameObject m_fishModelObj;

        /// <summary>
        /// Point on the fish whose world x is compared with each plate's x in OnUpdate to decide
        /// when a food is eaten.
        /// </summary>
        private Transform m_fishFoodPointTrans;
        /// <summary>
        /// Food creature ids from GetFoodList, at most three; entry i belongs to plate food_i.
        /// </summary>
        private List<int> m_handbookFoodList;
        /// <summary>
        /// m_foodObjList, m_foodBubbleEff and m_foodNameText are parallel lists filled in Init with
        /// three entries each.
        /// </summary>
        private List<Transform> m_foodObjList;
        private List<Transform> m_foodBubbleEff;
        private List<Text> m_foodNameText;
        /// <summary>
        /// Root transforms of the loaded food models, gathered as loads finish and destroyed when
        /// the move sequence ends.
        /// </summary>
        private List<GameObject> m_fishModelObjList;
        /// <summary>
        /// A single bubble effect, moved to each plate's bubble point when that food is eaten.
        /// </summary>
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

        private Transform m_backBtnTrans;
        private Button m_backBtn;
        /// <summary>
        /// The lists are created here so Init can append to them; HideNeedDestory is set so hiding
        /// the panel destroys it.
        /// </summary>
        public HandbookFoodPanel() : base()
        {
            m_handbookFoodList = new List<int>();
            m_foodObjList = new List<Transform>();
            m_foodBubbleEff = new List<Transform>();
            m_foodNameText = new List<Text>();
            m_fishModelObjList = new List<GameObject>();
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_handbookfoodpanel";
            AssetName = "HandbookFoodPanel.prefab";
            HideNeedDestory = true;
        }

        /// <summary>
        /// Caches children by fixed path names; a missing child makes Find return null and the
        /// following GetComponent call throw.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            m_curPanelType = HandbookPanelType.FoodPanel;
            m_bgNode = this.Transform.Find("bgNode");
            m_uiBubblEff = this.Transform.Find("foodpoint/toushi");
            m_descText = this.Transform.Find("desc").GetComponent<Text>();
            m_fishNameNodeTrans = this.Transform.Find("fishNameNode");
            m_fishEnNameNode = m_fishNameNodeTrans.Find("enName");
            m_fishChNameNode = m_fishNameNodeTrans.Find("chName");
            m_audioSource = this.Transform.GetComponent<AudioSource>();
            m_modelRawImg = this.Transform.Find("modelRawImg").GetComponent<RawImage>();
            m_backBtnTrans = this.Transform.Find("back_btn");
            m_backBtn = m_backBtnTrans.GetComponent<Button>();
            m_backBtn.onClick.AddListener(OnClickPuzzleBack);
            Transform foodTrans = this.Transform.Find("foodpoint");
            // Exactly three plates, food_0 to food_2; each plate's first child is the bubble
            // anchor and also the spot where __InitHandbookFoodFish places the food model.
            for (int i = 0; i < 3; i++)
            {
                Transform foodObj = foodTrans.Find("food_" + i);
                m_foodObjList.Add(foodObj);
                m_foodBubbleEff.Add(foodObj.GetChild(0).transform);
                Text foodNameText = foodObj.Find("foodText").GetComponent<Text>();
                m_foodNameText.Add(foodNameText);
            }
        }

        /// <summary>
        /// clickTime starts at 0, so a press only counts as the second one if it comes within 2.5
        /// seconds of an earlier recorded press.
        /// </summary>
        float clickTime = 0;
        string tweenid = "handbookFoodPanelTween";
        /// <summary>
        /// The first press records the time and wobbles the button; a second press inside the
        /// window opens PracticeMainPanel, hides this panel and reports failure.
        /// </summary>
        private void OnClickPuzzleBack()
        {
            PlayBtnAudio();

            //双击退出界面
            if (Time.time - clickTime < 2.5f)
            {
                // Stops the wobble tweens, which all share the id btnTween, before the panel is
                // hidden.
                DOTween.Kill("btnTween");
                UIData uiData = new UIData();
                uiData.needHidePanelList = new List<PanelType>() { PanelType.HandbookFoodPanel };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.PracticeMainPanel, uiData);
                FailPutDot();
            }
            else
            {
                clickTime = Time.time;

                // Three rotations on one transform: -90 over 1 s, then -45 starting at 0.8 s, then
                // 0 starting at 1.6 s, so the wobble settles by about 2.4 s, inside the 2.5 s
                // window.
                Tween tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, -90), 1);
                tween.SetEase(Ease.OutBack);
                tween.SetId("btnTween");
                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, -45), 0.8f);
                tween.SetDelay(0.8f);
                tween.SetEase(Ease.OutQuad);
                tween.SetId("btnTween");
                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, 0), 0.8f);
                tween.SetDelay(1.6f);
                tween.SetEase(Ease.OutQuad);
                tween.SetId("btnTween");
            }
        }

        /// <summary>
        /// The model camera is the panel's own ModelCam child; the render texture from
        /// SetCameraRenTexture is assigned to it.
        /// </summary>
        protected override void InitModelCameraData()
        {
            base.InitModelCameraData();
            m_modelCamera = this.Transform.Find("ModelCam").GetComponent<Camera>();
        }

        /// <summary>
        /// From() starts the name node 500 units higher and the description 500 lower, and both
        /// slide to their laid-out places in 0.5 s.
        /// </summary>
        public override void EnterAnimation(Action onComplete)
        {
            base.EnterAnimation(onComplete);
            m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 500, 0), 0.5f).From();
            m_descText.gameObject.transform.DOBlendableLocalMoveBy(new Vector3(0, -500, 0), 0.5f).From();

        }

        /// <summary>
        /// Moves the name and description away by the same offsets; it runs once the last food is
        /// eaten.
        /// </summary>
        void HideAnimation()
        {
            m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 500, 0), 0.5f);
            m_descText.gameObject.transform.DOBlendableLocalMoveBy(new Vector3(0, -500, 0), 0.5f);
        }

        /// <summary>
        /// Only CN and EN are handled; for any other language both name nodes keep their current
        /// state and text.
        /// </summary>
        void SetFishName()
        {
            if (Core.TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                m_fishChNameNode.gameObject.SetActive(true);
                m_fishEnNameNode.gameObject.SetActive(false);
                var bean = OceanCreatureDes_zh_CNMgr.instance.GetDataById(m_handbookId);
                var en_bean = OceanCreatureDes_enMgr.instance.GetDataById(m_handbookId);
                m_fishChNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(m_handbookId);
            }
            else if (Core.TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                m_fishChNameNode.gameObject.SetActive(false);
                m_fishEnNameNode.gameObject.SetActive(true);
                var en_bean = OceanCreatureDes_enMgr.instance.GetDataById(m_handbookId);
                m_fishEnNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(m_handbookId);
            }
        }

        /// <summary>
        /// Pressing S sets the time scale back to 1. The fish travels left to right, so a food
        /// counts as eaten once the fish's food point reaches the plate's x in model-camera space.
        /// At most one plate is handled per frame.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                Time.timeScale = 1;
            }
            //有食物时才继续执行
            if (m_foodIndex < m_handbookFoodList.Count)
            {
                var fishFoodPos = this.m_fishFoodPointTrans.position;
                float fishFoodPosX = fishFoodPos.x;
                var foodPos = UI2ModelCameraWorldPos(m_foodObjList[m_foodIndex].position);
                float foodPosX = foodPos.x;
                if (fishFoodPosX >= foodPosX)
                {
                    PlayNameAudio(m_handbookFoodList[m_foodIndex], m_audioSource);
                    // The effect is turned off, moved to this plate's bubble point, then turned on
                    // again.
                    m_uiBubblEff.gameObject.SetActive(false);
                    m_uiBubblEff.position = m_foodBubbleEff[m_foodIndex].transform.position;
                    m_uiBubblEff.gameObject.SetActive(true);
                    PlayModuleAudio(HandbookAudioBox.FishEat, ".ogg");
                    PlayAudioByEfectSound(HandbookAudioBox.BubbleBoom, AssetSuffixEnum.ogg);
                    m_foodObjList[m_foodIndex].gameObject.SetActive(false);
                    // Once the index reaches the list count, the guard above stops all further
                    // checks; an empty food list never enters it.
                    m_foodIndex++;
                    //当全部吃完时收起名字和描述
                    if (m_foodIndex == m_handbookFoodList.Count)
                    {
                        HideAnimation();
                    }
                }
            }
        }

        /// <summary>
        /// data[0] must be the creature id and data[1] the fish GameObject. The food list must be
        /// filled before __InitHandbookFoodFish and PlayMoveTween, which read it.
        /// </summary>
        public override void Show(UIData data, System.Action showCallback)
        {
            m_handbookId = (int)data.data[0];
            GameObject model = (GameObject)data.data[1];
            InitShowModelScaleAndAngle(model,m_handbookId);
            SetCameraRenTexture();
            // The panel is activated and showCallback invoked only inside this callback; if the
            // background prefab fails to load, GeneratePrefab never calls it.
            LoadBgModel(m_handbookId, () =>
            {
                EnterAnimation(null);
                base.GameObject.SetActive(true);
                showCallback?.Invoke();
                string voiceId = CreatureParse.GetFoodTeachVoice(m_handbookId);
                string voiceAb = CreatureParse.GetFoodTeachVoiceAB(m_handbookId);
                PlaySound(voiceId, voiceAb, m_audioSource, AssetSuffixEnum.ogg);
            });
            m_fishModelLeftPos = GetFishModelLeftPos();
            m_fishModelRightPos = GetFishModelRightPos();
            m_fishModelCenterPos = GetFishModelCenterPos();
            Transform fishModelRoot = Transform.Find("ModelCam/fishModel");
            model.transform.SetParent(fishModelRoot);
            m_foodIndex = 0;
            SetFishName();
            Transform fishTrans = model.transform;
            m_fishModelObj = model;
            m_fishFoodPointTrans = GetFishFoodPointTrans(model, m_handbookId);
            m_handbookFoodList = GetFoodList(m_handbookId);
            //显示多少个食物碟子
            for (int i = 0; i < m_foodObjList.Count; i++)
            {
                m_foodObjList[i].gameObject.SetActive(i < m_handbookFoodList.Count);
            }
            __InitHandbookFoodFish(model);
            m_fishModelObj.transform.eulerAngles = new Vector3(0, 90, 0);
            
            PlayMoveTween();
            StartPutDot();
        }

        /// <summary>
        /// The offset from the model's pivot to its centerpoint child is subtracted from every
        /// target, so the centerpoint, not the pivot, lands on each spot. The steps are: start at
        /// the left, 4 s to plate 0, eat time to the last plate, then 4 s to the right.
        /// lastFoodIndex is the count minus one, so the path uses at least one food entry.
        /// </summary>
        void PlayMoveTween()
        {
            var seq = DOTween.Sequence();
            var pointTrans = m_fishModelObj.transform.Find("centerpoint");
            var pointToModeDis = pointTrans.transform.position - m_fishModelObj.transform.position;
            m_fishModelObj.transform.position = GetFishModelLeftPos() -
                                                pointToModeDis;
            Tweener move1 = m_fishModelObj.transform.DOMove(UI2ModelCameraWorldPos(m_foodObjList[0].position)-pointToModeDis, GetMove2EatTime()).SetEase(Ease.Linear);
            int lastFoodIndex = m_handbookFoodList.Count - 1;
            var moveEatPos = UI2ModelCameraWorldPos(m_foodObjList[lastFoodIndex].position)-pointToModeDis;
            Tweener move2 =
                m_fishModelObj.transform.DOMove(moveEatPos, GetEatTime())
                    .SetEase(Ease.Linear);            
            Tweener move3 = m_fishModelObj.transform.DOMove(GetFishModelRightPos()-pointToModeDis, GetLeaveTime()).SetEase(Ease.Linear);
            seq.Append(move1).Append(move2).Append(move3).AppendCallback(() =>
            {
                for (int i = 0; i < m_fishModelObjList.Count; i++)
                {
                    UnityEngine.Object.Destroy(m_fishModelObjList[i]);
                }
                m_fishModelObjList.Clear();
                m_uiBubblEff.gameObject.SetActive(false);
                //吃完食物后跳转场景
                GenerateFishModel(m_handbookId,(fishModel)=>
                {
                    FinishPutDot();
                    UIData uiData = new UIData();
                    uiData.data = new object[] { this.m_handbookId, fishModel };
                    uiData.needHidePanelList = new List<PanelType>() { PanelType.HandbookFoodPanel };
                    EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.HandBookEatPanel, uiData);
                });
            });
            // The id lets Destroy kill the sequence if the panel closes mid-swim.
            seq.SetId(fishMoveTweenId);
        }

        string fishMoveTweenId = "handbookMoveTweenId";
        /// <summary>
        /// Kills the tweens by id, frees the render texture made in SetCameraRenTexture and stops
        /// the name audio before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            DOTween.Kill(tweenid);
            DOTween.Kill(fishMoveTweenId);
            if (m_rTexture != null)
            {
                UnityEngine.Object.Destroy(m_rTexture);
            }
            StopNameAudio();
            base.Destroy();
        }

        /// <summary>
        /// Loads a same-size model for each food id. If a food model can't be found, the shown
        /// creature's own model is loaded in its place. The loaded clone's centerpoint child is
        /// moved under the plate and the model under it, so the centerpoint acts as the root.
        /// Entries reach m_fishModelObjList in load-completion order, not index order.
        /// </summary>
        void __InitHandbookFoodFish(GameObject fishModelObj)
        {
            for (int i = 0; i < m_handbookFoodList.Count; i++)
            {
                // Each callback uses its own copy of the index; capturing the loop variable i
                // would see its final value.
                int tempIndex = i;
                m_foodNameText[i].text = CreatureParse.GetName(m_handbookFoodList[i]);
                // Sets the plate label and builds the asset name from the food's model name plus
                // _samesize.prefab.
                string fishModelName = CreatureParse.GetModel(m_handbookFoodList[i]) + "_samesize.prefab";
                string abName = CreatureParse.GetSamesizePrefabAbName(m_handbookFoodList[i]);
                var resMgr = Core.TSingleton<ResourceManagerNew>.GetInstance();
                Action<GameObject> loadAction = (tempPrefab) =>
                {
                    GameObject fishPrefabClone1 =
                        UnityEngine.Object.Instantiate(tempPrefab);
                    ChangeMatShader(m_handbookFoodList[tempIndex], fishPrefabClone1);
                    Transform fishTrans = fishPrefabClone1.transform;
                    InitFoodModelScaleAngle(fishPrefabClone1, m_handbookFoodList[tempIndex]);
                    Transform centerPointTrans = fishPrefabClone1.transform.Find("centerpoint");
                    centerPointTrans.SetParent(m_foodObjList[tempIndex]);
                    fishTrans.SetParent(centerPointTrans);
                    centerPointTrans.position =
                        UI2ModelCameraWorldPos(m_foodObjList[tempIndex].GetChild(0).position);
                    m_fishModelObjList.Add(centerPointTrans.gameObject);
                };
                resMgr.LoadAssetAsync<GameObject>(fishModelName, abName, (tempPrefab) =>
                {
                    if (null == tempPrefab)
                    {
                        //没有索引找不到模型时显示一个默认的鱼
                        var fishModelName1 = CreatureParse.GetModel(m_handbookId) + "_samesize.prefab";
                        var abName1 = CreatureParse.GetSamesizePrefabAbName(m_handbookId);
                        resMgr.LoadAssetAsync<GameObject>(fishModelName1, abName1, loadAction);
                        return;
                    }
                    loadAction(tempPrefab);
                });
            }
        }
        
        
        /// <summary>
        /// Plants keep scale 1 and no rotation; other creatures are scaled to 0.6 and turned -90
        /// degrees on Y.
        /// </summary>
        private void InitModel(GameObject go, int creatureId)
        {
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

        private RenderTexture m_rTexture;
        /// <summary>
        /// One texture is shared by the camera and the RawImage; SetNativeSize then makes the image
        /// match the texture size.
        /// </summary>
        private void SetCameraRenTexture()
        {
            RenderTexture rTexture = CreateAdaptiveRenTexture();
            m_rTexture = rTexture;
            m_modelCamera.targetTexture = rTexture;
            m_modelRawImg.texture = rTexture;
            m_modelRawImg.SetNativeSize();
        }

        private RenderTexture CreateAdaptiveRenTexture()
        {
            // Uses the canvas sizeDelta truncated to whole pixels, with a 24-bit depth buffer.
            var width = (int)TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>().sizeDelta.x;
            var height = (int)TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>().sizeDelta.y;
            RenderTexture rTexture = new RenderTexture(width, height, 24);
            return rTexture;
        }

        /// <summary>
        /// Looks up the creature's Area1, then that area's image prefab, and places it under bgNode
        /// at the world origin with no rotation and unit scale.
        /// </summary>
        private void LoadBgModel(int handbookId, System.Action callbackFun)
        {
            var bean = OceanCreatureMgr.instance.GetDataById(handbookId);
            var areaBean = OceanCreatureAreaMgr.instance.GetDataById(bean.Area1);
            GeneratePrefab(areaBean.AreaImage, areaBean.AreaImageAbname, (obj) =>
            {
                obj.transform.SetParent(m_bgNode);
                obj.transform.position = Vector3.zero;
                obj.transform.rotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                this.SetBgCameraDepth(obj);
                callbackFun?.Invoke();
            });
        }

        /// <summary>
        /// Cameras with higher depth render later, so the background camera is given depth 1.
        /// </summary>
        private void SetBgCameraDepth(GameObject bgArea)
        {
            Camera camera = bgArea.transform.Find("Camera").GetComponent<Camera>();
            camera.depth = 1f;
        }

        /// <summary>
        /// Appends .prefab to the name; if the load returns null, nothing is instantiated and the
        /// callback is never invoked.
        /// </summary>
        private void GeneratePrefab(string prefabName, string abName, Action<GameObject> callbackFun)
        {
            string fishModelName = prefabName + ".prefab";
            var resMgr = Core.TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(fishModelName, abName, (tempPrefab) =>
            {
                if (null == tempPrefab)
                {
                    return;
                }
                GameObject fishPrefabClone1 =
                    UnityEngine.Object.Instantiate(tempPrefab);
                callbackFun?.Invoke(fishPrefabClone1);
            });
        }

        /// <summary>
        /// Loads a fresh same-size copy of the creature; a null load gives no callback.
        /// </summary>
        void GenerateFishModel(int fishId,Action<GameObject> cb)
        {
            string fishModelName = CreatureParse.GetModel(fishId) + "_samesize.prefab";
            string abName = CreatureParse.GetSamesizePrefabAbName(fishId);
            var resMgr = Core.TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(fishModelName, abName, (tempPrefab) =>
            {
                if (null == tempPrefab)
                {
                    return;
                }
                GameObject fishPrefabClone1 =
                    UnityEngine.Object.Instantiate(tempPrefab);
                cb?.Invoke(fishPrefabClone1);
            });
        }

        public void PlayEnterAnimaiton()
        {

        }

        /// <summary>
        /// Default 5 is replaced by config 1003, then 2 × config 1001 per food is added, plus 3.
        /// With 1003 = 5, 1001 = 1 and two foods: 5 + 4 + 3 = 12.
        /// </summary>
        float GetWaitTime()
        {
            float waitTime = 5;
            var globalBean = HandbookGlobalMgr.instance.GetDataById(1003);
            if (null != globalBean)
            {
                waitTime = globalBean.TargetValue;
            }
            var globalBean1 = HandbookGlobalMgr.instance.GetDataById(1001);
            if (null != globalBean1)
            {
                waitTime += 2 * globalBean1.TargetValue * m_handbookFoodList.Count;
            }
            return waitTime + 3;
        }

        /// <summary>
        /// Config 1001 is the time per gap between plates, times the count minus one, and doubled
        /// for CN. With 1.5 and three foods this is 3 s, or 6 s in CN; with one food it is 0.
        /// </summary>
        float GetEatTime()
        {
            var bean = HandbookGlobalMgr.instance.GetDataById(1001);
            float eatTime = bean.TargetValue * (m_handbookFoodList.Count - 1);
            if (Core.TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                return 2 * eatTime;
            }
            return eatTime * 1.0f;
        }

        float GetMove2EatTime()
        {
            return 4;
        }

        float GetLeaveTime()
        {
            return 4f;
        }

        private Vector3 GetScale(int handbookId)
        {
            if (IsPlant(handbookId))
            {
                return Vector3.one;
            }
            return Vector3.one * 0.6f;
        }

        /// <summary>
        /// The Unity object check skips the write when the Text is missing or destroyed.
        /// </summary>
        void RefreshDesc(string descText = "")
        {
            if (m_descText)
            {
                m_descText.text = descText;
            }
        }

        /// <summary>
        /// Joins the food names with a full-width comma, for example three ids give A，B，C; a null
        /// or empty list logs an error and returns an empty string.
        /// </summary>
        string GetFishFood(List<int> foodList)
        {
            if (null == foodList || foodList.Count == 0)
            {
                Debug.LogError("目标生物食物列表为空");
                return string.Empty;
            }
            string foodName = CreatureParse.GetName(foodList[0]);
            for (int i = 1; i < foodList.Count; i++)
            {
                foodName = foodName + "，" + CreatureParse.GetName(foodList[i]);
            }
            return foodName;
        }

        /// <summary>
        /// Food1 to Food3 are read in order and only positive ids are kept. Food1 = 12, Food2 = 0,
        /// Food3 = 7 gives [12, 7], so id 7 goes to plate food_1.
        /// </summary>
        List<int> GetFoodList(int handbookId)
        {
            List<int> foodList = new List<int>();
            var handbookBean = OceanCreatureMgr.instance.GetDataById(handbookId);
            if (handbookBean.Food1 > 0)
            {
                foodList.Add(handbookBean.Food1);
            }
            if (handbookBean.Food2 > 0)
            {
                foodList.Add(handbookBean.Food2);
            }
            if (handbookBean.Food3 > 0)
            {
                foodList.Add(handbookBean.Food3);
            }
            return foodList;
        }
    }
}
