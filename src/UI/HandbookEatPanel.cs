/*
 * Runs a feeding mini-game for one handbook creature. The creature model swims to the centre of a
 * render-texture view, five food cards appear at the bottom, and the player drags the correct
 * cards onto the water. Show sets up the model, its mouth collider, the path mover and the
 * shuffled card list. The drag handlers move a card, reject a wrong one with a shake, or spawn a
 * food model that becomes the path mover's target. OnUpdate detects the mouth touching that food
 * and calls RefreshEatNum, which advances the progress bar; after the last correct food it swims
 * the creature away and hands over to OnClickContinue, while an optional guide finger follows the
 * next correct card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Core;
using ExcelParser;
using proxy;
using Common;
using DG.Tweening;
using ResourceLoader;
using PathCreation;

namespace UI
{
    public partial class HandbookEatPanel : HandbookPanelBase
    {
        /// <summary>
        /// Count of correct foods eaten so far; RefreshEatNum increments it and compares it with
        /// m_foodList.Count to decide when feeding is complete.
        /// </summary>
        private int m_eatNum;
        /// <summary>
        /// Cleared when a correct food is dropped and set again in RefreshEatNum, so only one food
        /// model is in play at a time; every drag handler returns early while it is false.
        /// </summary>
        private bool isCanEat;
        /// <summary>
        /// Also cleared during the wrong-food shake-and-return tween, so no card can be grabbed
        /// while another is gliding back.
        /// </summary>
        private bool isCanDrag;//当食物拖动到水域并已经播完消失动画时，禁止拖拽其它食物
        /// <summary>
        /// Used as the DOMove duration in seconds when the creature swims to the centre, so a
        /// larger value makes the swim slower, not faster.
        /// </summary>
        private int m_moveSpeed;//鱼从左往右移动速度

        private Image m_eatProgress;//进度条的数据   m_bottomTrans

        private Transform m_barTopEff;//进度条头特效

        private Transform m_childFood;

        private GameObject m_mainView;
        private GameObject m_fishModelObj;//角色
        private GameObject m_loadFishModelObj;
        private GameObject m_foodModleEff;//food出现特效

        private Transform m_foodDestoryEffTrans;
        /// <summary>
        /// Box collider of the food model currently in play; it is null whenever no food is
        /// waiting, which also switches off the eat test in OnUpdate.
        /// </summary>
        private BoxCollider m_fishModelCollider;

        /// <summary>
        /// Ids of the correct foods for the current creature, appended by GetFoodList;
        /// m_handbookFoodList holds the display order of all cards, correct and wrong.
        /// </summary>
        private List<int> m_foodList;
        private List<int> m_handbookFoodList;//所有食物集合，包括正确食物和随机生成的错误食物组合成需要显示出来的食物集合
        private List<Transform> m_eatObjList;//临时存储5个食物显示的节点
        /// <summary>
        /// Refreshed at each drag start, so a rejected card returns to where it sat when grabbed.
        /// </summary>
        private List<Vector2> m_originalPointList;//食物原始坐标
        private List<RectTransform> m_eatRectObjList;
        /// <summary>
        /// Offset between the pointer's canvas-local point and the card's local position, taken at
        /// drag start so the card keeps its grip offset instead of snapping to the finger.
        /// </summary>
        private Vector3 m_directVec3;//拖动食物鼠标点击位置和图片
        private RectTransform m_bottomBgTrans;//拖拽底部区域
        private Canvas m_uiCanvas;
        private RectTransform m_dragActiveImgRt;

        private List<PathCreator> m_pathList;
        /// <summary>
        /// Index of the randomly chosen swim path for this session, set once the creature reaches
        /// the centre.
        /// </summary>
        private int m_pathIndex;

        private Transform m_fishMouseTrans;

        /// <summary>
        /// Sphere added to the creature's food point in Show; OnUpdate tests the dropped food's box
        /// collider against its bounds.
        /// </summary>
        private SphereCollider m_mouseCollider;

        private RectTransform m_layoutRectTransform;

        private Transform m_fishNameNodeTrans;
        private Transform m_fishEnNameNode;
        private Transform m_fishChNameNode;
        private Text m_fishEnNameText;
        private Text m_fishChNameText;

        private Transform m_sliderTrans;
        private Transform m_bottomTrans;

        /// <summary>
        /// Tweens carrying this id are killed each time a new food model is handed to the path
        /// mover.
        /// </summary>
        private const string tweenId = "SetStartPosAndQuaID";

        /// <summary>
        /// Finger id of the touch that began the current drag, -1 until a touch drag starts;
        /// OnEndDragFood ignores an end that belongs to a different finger.
        /// </summary>
        private int m_fingerId;

        private AudioSource m_audioSource;

        private RawImage m_modelRawImg;

        /// <summary>
        /// Path mover added to the creature model in Show and destroyed once every correct food has
        /// been eaten.
        /// </summary>
        private TrackMoveComp tmc;
        private Transform m_backBtnTrans;
        private Button m_backBtn;
        /// <summary>
        /// Time.time of the last back-button press that played its wiggle; OnClickPuzzleBack
        /// measures its 2.5 second window from here.
        /// </summary>
        private float clickTime;


        /// <summary>
        /// Render texture created in Show for the model camera; kept so Destroy can free it, since
        /// a texture made with new is not freed along with the scene objects.
        /// </summary>
        private RenderTexture m_rTexture;

        private GameObject m_guideFinger;
        private GameObject m_fingerRipple;
        private Tweener m_guideTweener;
        private Tweener m_guideScaleTweener;
        /// <summary>
        /// Position, in display order, of the correct card the guide finger points at; advanced
        /// once per eaten food.
        /// </summary>
        private int m_guideNum;

        /// <summary>
        /// Starts with both locks open and sets the layer, show type, asset bundle and prefab name
        /// for this panel; HideNeedDestory means each opening starts from freshly built lists and
        /// state.
        /// </summary>
        public HandbookEatPanel()
        {
            isCanEat = true;
            isCanDrag = true;
            m_moveSpeed = 3;
            
            m_foodList = new List<int>();
            m_handbookFoodList = new List<int>();

            m_eatObjList = new List<Transform>();

            m_originalPointList = new List<Vector2>();

                    m_fingerId = -1;




            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_handbookeatpanel";
            AssetName = "HandbookEatPanel.prefab";
            HideNeedDestory = true;//是否隐藏后就销毁

            m_eatRectObjList = new List<RectTransform>();
        }

        /// <summary>
        /// Caches scene nodes and wires the five food cards; this must run before Show, which fills
        /// the card lists built here.
        /// </summary>
        public override void Init(GameObject go)//初始化 这个界面
        {
            base.Init(go);

            m_curPanelType = HandbookPanelType.EatPanel;
            m_audioSource = Transform.GetComponent<AudioSource>();
            
            // Swim paths are read once here; Show later picks one per session.
            m_pathList = GetFishPath();
            


            m_fishNameNodeTrans = Transform.Find("fishNameNode");
            m_fishEnNameNode = m_fishNameNodeTrans.Find("enName");
            m_fishChNameNode = m_fishNameNodeTrans.Find("chName");

            m_uiCanvas = UIManager.GetInstance().Canvas;
            // Card, slider and feeding-effect nodes all live under foodview, so Show enables them
            // together through this one node.
            m_childFood = Transform.Find("foodview");//m_childFood的子节点包含 进度条下方 2张背景  和 最下方有5个食物。包括他们各自显示和隐藏的背景和 文字 图片.

            m_foodDestoryEffTrans = m_childFood.transform.Find("feeding");//鱼捂住嘴抖动

            m_sliderTrans = m_childFood.Find("Slider");   //进度条
            m_bottomTrans = m_childFood.Find("bottom"); //食物的节点

            m_eatProgress = m_childFood.Find("Slider/Image").GetComponent<Image>();
            m_barTopEff = m_eatProgress.transform.Find("barEff");

            

            
            // Its rect height sets the drop threshold in OnEndDragFood.
            m_bottomBgTrans = m_childFood.Find("bottom/bottomBg") as RectTransform;

            m_layoutRectTransform = m_childFood.Find("bottom/LayoutGroup") as RectTransform;//食物列表layout

            m_dragActiveImgRt = Transform.Find("dragAcitveAreaImg") as RectTransform;

            m_backBtnTrans = Transform.Find("back_btn");
            m_backBtn = m_backBtnTrans.GetComponent<Button>();
            m_backBtn.onClick.AddListener(OnClickPuzzleBack);

            //食物被拖拽的监听
            for (int i = 0; i < 5; i++)
            {
                // Copies the loop counter so each card's closures capture their own index instead
                // of the shared loop variable, which would read 5 for every card after the loop.
                int tempIndex = i;
                Transform foodTrans = m_childFood.Find("bottom/LayoutGroup/food_" + i);
                GameObject tempGameObj = foodTrans.gameObject;
                // Cards stay hidden until the creature reaches the centre; Show then enables one
                // card per entry of m_handbookFoodList.
                tempGameObj.SetActive(false);

                m_eatObjList.Add(foodTrans);

                // These starting positions are overwritten at every drag start.
                m_originalPointList.Add(foodTrans.localPosition);

                m_eatRectObjList.Add(foodTrans.GetComponent<RectTransform>());

                EventTriggerListener.Get(tempGameObj).onDrag = (PointerEventData eventData) =>
                {
                    OnDragFood(eventData, tempIndex);
                };

                EventTriggerListener.Get(tempGameObj).onEndDrag = (PointerEventData eventData) =>
                {
                    OnEndDragFood(eventData, tempIndex);
                };

                EventTriggerListener.Get(tempGameObj).onBeginDrag = (PointerEventData eventData) =>
                {
                    OnBeginDragFood(eventData, tempIndex);
                };

                EventTriggerListener.Get(tempGameObj).onDown = (PointerEventData eventData) =>
                {
                    OnClickDownFood(eventData, tempIndex);
                };


            }
            SetBottomBg();
        }


        /// <summary>
        /// 设置底部背景
        /// </summary>
        private void SetBottomBg()
        {
            // Swaps the bottom strip sprite only when the map id is 10003; every other map keeps
            // the prefab's sprite. The load is asynchronous, so the prefab sprite shows until the
            // callback runs.
            int mapId = OceanWorldManager.GetInstance().MapId;
            if (mapId == 10003)
            {

                string spriteAssetName = Utils.GetAssetName("common_sea_bg2", AssetSuffixEnum.png);
                ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
                resMgr.LoadAssetAsync<Sprite>(spriteAssetName, "maps_tropic01_icon_handbookicon", (Sprite s) =>
                {
                    m_bottomBgTrans.GetComponent<Image>().sprite = s;
                });
            }
        }

        /// <summary>
        /// Back works as a two-press action: a press made 2.5 seconds or more after the last wiggle
        /// plays a new wiggle and starts a new window, while a press inside that window leaves for
        /// the practice main panel.
        /// </summary>
        private void OnClickPuzzleBack()
        {
            PlayBtnAudio();
            if (Time.time - clickTime >= 2.5f)//防止连续密集点击按钮到时模型不能初始化
            {
                clickTime = Time.time;
                // Three tweens form one wiggle: rotate to -90° over 1 s, from 0.8 s ease to -45°,
                // from 1.6 s return to 0°; the shared id lets the exit branch kill all three at
                // once.
                Tween tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, -90), 1.0f)
                .SetEase(Ease.OutBack).SetId("btnTween");
                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, -45), 0.8f).SetDelay(0.8f)
                    .SetEase(Ease.OutQuad).SetId("btnTween");
                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, 0), 0.8f).SetDelay(1.6f)
                   .SetEase(Ease.OutQuad).SetId("btnTween");
            }
            else
            {
                // The wiggle is killed first so the button tweens stop before this panel is
                // hidden.
                DOTween.Kill("btnTween");
                UIData uiData = new UIData();
                uiData.needHidePanelList = new List<PanelType>() { PanelType.HandBookEatPanel };
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeMainPanel, uiData);
                FailPutDot();
            }
        }

        /// <summary>
        /// Stops the looping guide tweens, which would otherwise keep animating transforms of a
        /// destroyed panel, frees the render texture and stops name audio before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            if (m_guideTweener != null)
            {
                m_guideTweener.Kill();
            }
            if (m_guideScaleTweener != null)
            {
                m_guideScaleTweener.Kill();
            }
            if (m_rTexture != null)
                GameObject.Destroy(m_rTexture);
            StopNameAudio();
            base.Destroy();
        }

        #region ModelView
        /// <summary>
        /// 初始化相机、canvase信息
        /// </summary>
        protected override void InitModelCameraData()
        {
            
            // Base setup runs first, then the camera is replaced with this panel's own ModelCam,
            // which SetCameraRenTexture later points at a render texture.
            base.InitModelCameraData();
            
            m_modelCamera = Transform.Find("ModelCam").GetComponent<Camera>();

        }

        public override void EnterAnimation(Action onComplete)
        {
            // From() makes each tween start at the offset and move back to the layout position:
            // the name node drops in from 300 units above, the food strip rises from 700 below,
            // the slider slides in from 200 to the right.
            base.EnterAnimation(onComplete);

            //动画
            m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 300, 0), 0.5f).From();
            m_bottomTrans.DOBlendableLocalMoveBy(new Vector3(0, -700, 0), 0.5f).From();
            m_sliderTrans.DOBlendableLocalMoveBy(new Vector3(200, 0, 0), 0.5f).From();
            
        }

        private void HideAnimation()
        {
            // Moves the same nodes by the same offsets without From, so they slide out;
            // RefreshEatNum calls this when the progress bar reaches full.
            m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 300, 0), 0.5f);
            m_bottomTrans.DOBlendableLocalMoveBy(new Vector3(0, -700, 0), 0.5f);
            m_sliderTrans.DOBlendableLocalMoveBy(new Vector3(200, 0, 0), 0.5f);
        }

        /// <summary>
        /// 获取鱼游动的路径
        /// </summary>
        /// <returns>返回鱼的路径</returns>
        private List<PathCreator> GetFishPath()
        {
            // Reads one PathCreator per child of ModelCam/pathRoot by name, so children must be
            // named path_0 to path_(n-1) with no gaps; a missing name makes Find return null and
            // GetComponent throw.
            List<PathCreator> tempPathCreator = new List<PathCreator>();
            Transform pathRootTrans = Transform.Find("ModelCam/pathRoot");

            for (int i = 0; i < pathRootTrans.childCount; i++)
            {
                tempPathCreator.Add(pathRootTrans.Find("path_" + i).GetComponent<PathCreator>());
            }
            return tempPathCreator;
        }

        private void SetFishName()
        {
            // Shows only the name node for the current language, CN or EN; any other language
            // leaves both nodes as they were and fills neither.
            if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                m_fishChNameNode.gameObject.SetActive(true);
                m_fishEnNameNode.gameObject.SetActive(false);
                OceanCreatureDes_zh_CNBean tempConfigCn = OceanCreatureDes_zh_CNMgr.instance.GetDataById(m_handbookId);
                OceanCreatureDes_enBean tempConfigEn = OceanCreatureDes_enMgr.instance.GetDataById(m_handbookId);

                m_fishChNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(m_handbookId);
            }
            else if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                m_fishChNameNode.gameObject.SetActive(false);
                m_fishEnNameNode.gameObject.SetActive(true);
                OceanCreatureDes_enBean tempConfigEn = OceanCreatureDes_enMgr.instance.GetDataById(m_handbookId);

                m_fishEnNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(m_handbookId);
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            // The eat test runs only while a dropped food model exists.
            if (m_fishModelCollider == null)
                return;

            var fmBound = m_fishModelCollider.bounds;

            Bounds bounds = m_fishModelCollider.bounds;
            // Takes the point of the food's box bounds nearest to the mouth centre and checks
            // whether that point lies inside the mouth sphere's bounding box. Example: food
            // spanning x 2 to 4 and mouth centre at x 4.5 with world radius 1.2 give closest x 4,
            // inside 3.3 to 5.7, so the food counts as touching.
            Vector3 closestPoint = bounds.ClosestPoint(m_mouseCollider.transform.position);
            Bounds mBounds = m_mouseCollider.bounds;
            bool isIn = mBounds.Contains(closestPoint);

            if (isIn)
            {
                // RefreshEatNum clears m_fishModelCollider, so this fires once per food.
                RefreshEatNum();
            }
        }
        #endregion

        public override void Show(UIData data, Action showCallback)
        {
            // Correct ids must be cleared before GetFoodList appends the new creature's ids
            // further down.
            m_foodList.Clear();
            BuriedPointStarEat();


            if (m_eatProgress)
            {
                m_eatProgress.fillAmount = 0.0f;
                m_barTopEff.gameObject.SetActive(false);
            }
            m_eatNum = 0;
            // data[0] must hold the creature id as an int and data[1] its model GameObject; the
            // casts throw on anything else.
            m_handbookId = (int)data.data[0];
            m_fishModelObj = (GameObject)data.data[1];

            InitShowModelScaleAndAngle(m_fishModelObj, m_handbookId);

            // A new TrackMoveComp is added per Show; RefreshEatNum destroys it when feeding
            // finishes.
            tmc = m_fishModelObj.AddComponent<TrackMoveComp>();
            m_fishMouseTrans = GetFishFoodPointTrans(m_fishModelObj, m_handbookId);

            // Radius 1.2 is in the food point's local units, so the mouth zone's world size scales
            // with the model.
            m_mouseCollider = m_fishMouseTrans.gameObject.AddComponent<SphereCollider>();
            m_mouseCollider.radius = 1.2f;
            SetCameraRenTexture();
            SetFishName();

            // The panel becomes visible and the entrance tweens play only when the background
            // prefab loads; GeneratePrefab drops a null prefab without calling back, so
            // showCallback then never runs.
            LoadBgModel(m_handbookId, () =>
            {
                EnterAnimation(null);
                GameObject.SetActive(true);

                if (showCallback != null)
                {
                    showCallback();
                }
            });

            m_handbookFoodList = GetFoodList(m_handbookId);
            m_fishModelObj.SetActive(true);
            // The left position is set before reparenting and then replaced by the right position,
            // so the creature swims in from the right toward the centre.
            m_fishModelObj.transform.position = GetFishModelLeftPos();

            Transform parent = Transform.Find("ModelCam/fishModel");
            m_fishModelObj.transform.SetParent(parent);

            m_childFood.gameObject.SetActive(true);
            Transform modelTrans = m_fishModelObj.transform;

            modelTrans.eulerAngles = new Vector3(0, -90, 0);


            m_fishModelObj.transform.position = GetFishModelRightPos();

            // Everything in this callback waits for the creature to reach the centre: the teaching
            // voice, the card contents, the swim path and the guide finger.
            modelTrans.DOMove(GetFishModelCenterPos(), m_moveSpeed).SetEase(Ease.Linear).OnComplete(() =>
            {

                string nameAudioName = CreatureParse.GetFeedTeachVoice(m_handbookId);
                string nameAudioAbName = CreatureParse.GetFeedTeachVoiceAB(m_handbookId);
                this.PlaySound(nameAudioName, nameAudioAbName, m_audioSource);

                // Card i shows m_handbookFoodList[i], keeping slot index and list index aligned
                // for the drag handlers, which look up ids by slot.
                for (int i = 0; i < m_handbookFoodList.Count; i++)
                {
                    int tempHandBookId = m_handbookFoodList[i];

                    Text tempText = m_eatObjList[i].Find("Text").GetComponent<Text>();
                    tempText.text = CreatureParse.GetName(tempHandBookId);
                    ChangeTextFontSize(tempText);
                    Image tempFoodImg = m_eatObjList[i].Find("foodImg").GetComponent<Image>();

                    m_eatObjList[i].gameObject.SetActive(true);

                    List<object> data = new List<object>();
                    data.Add(tempFoodImg.transform);
                    string assetname = Utils.GetAssetName(CreatureParse.GetCard(tempHandBookId), AssetSuffixEnum.png);
                    string tempAbName = CreatureParse.GetCreatureSpriteAB(tempHandBookId);

                    ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
                    Action<Sprite> tempAction = (Sprite s) =>
                         {
                             // FitInParent with the sprite's width-to-height ratio, e.g. 200×100
                             // giving 2, keeps the picture inside its slot without stretching it.
                             AspectRatioFitter aspectRatioFitter = tempFoodImg.gameObject.AddComponent<AspectRatioFitter>(); //让图片按自身比例适配父节点
                             aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
                             aspectRatioFitter.aspectRatio = (float)s.rect.width /s.rect.height;

                             tempFoodImg.sprite = s;
                             tempFoodImg.SetNativeSize();
                             tempFoodImg.transform.localScale = Vector3.one;
                         };

                    // If the card sprite is missing, the generic tongyon.png from the same bundle
                    // is loaded instead.
                    resMgr.LoadAssetAsync<Sprite>(assetname, tempAbName, (Sprite s) =>
                    {
                        if (s == null)
                        {
                            resMgr.LoadAssetAsync<Sprite>("tongyon.png", tempAbName, tempAction);
                        }
                        else
                        {
                            tempAction(s);
                        }
                        

                    });
                }

                // A path is chosen at random for this session's swim.
                System.Random tempRundom = new System.Random();
                int tempIndex = tempRundom.Next(0, m_pathList.Count - 1);
                m_pathIndex = tempIndex;
                Debug.Log("索引：" + m_pathIndex);

                List<Vector3> tempPoints = new List<Vector3>();
                    PathCreator pa = m_pathList[tempIndex];   //获取鱼的一个路径
                int pathNums = pa.bezierPath.NumAnchorPoints;    //获取鱼的路径节点数

                // PathCreation's BezierPath stores points as anchor, control, control, anchor, so
                // index j*3 is anchor j; only anchors reach the path mover, e.g. 4 anchors give
                // indices 0, 3, 6 and 9.
                for (int j = 0; j < pathNums; j++)
                {
                    Vector3 point = pa.bezierPath.GetPoint(j *3);
                    tempPoints.Add(point);
                }

                tmc.StartAutoMove(tempPoints);
                OnHandleGuideEvent();
            });

            StartPutDot();
        }

        private void ChangeTextFontSize(Text text)
        {
            // Pads get size 28 and other devices 34; CN and EN both apply that size in bold, and
            // other languages leave the text unchanged.
            int fontSize = (Utils.IsPadPlatform() == true ? 28 : 34);
            if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                text.fontSize = fontSize;
                text.fontStyle = FontStyle.Bold;
            }
            else if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                text.fontSize = fontSize;
                text.fontStyle = FontStyle.Bold;
            }
        }

        private void SetCameraRenTexture()
        {
            // A new texture per Show, kept in m_rTexture so Destroy can free it.
            RenderTexture renderTexture = CreateAdaptiveRenTexture();
            m_rTexture = renderTexture;
            m_modelCamera.targetTexture = renderTexture;
            RawImage rImage = Transform.Find("modelRawImg").GetComponent<RawImage>();
            rImage.texture = renderTexture;
            // SetNativeSize sizes the RawImage to the texture's pixels, which match the canvas
            // size, so the model view covers the canvas.
            rImage.SetNativeSize();
        }

        private RenderTexture CreateAdaptiveRenTexture()
        {
            Canvas uiCanv = UIManager.GetInstance().Canvas;
            RectTransform uiRt = uiCanv.GetComponent<RectTransform>();
            // Texture size is the root canvas's sizeDelta truncated to whole pixels, e.g.
            // 1334.4×750 gives 1334×750, with a 24-bit depth buffer for the 3D model.
            int width = (int)(uiRt.sizeDelta.x );
            int height = (int)(uiRt.sizeDelta.y );
            RenderTexture newRenTex = new RenderTexture(width, height, 24);
            return newRenTex;
        }

        /// <summary>
        /// Inverts the hierarchy: the foodpoint child moves up to the model's parent and the model
        /// becomes its child, so moving or rotating the returned transform pivots the whole model
        /// around that point. Without the node it changes nothing and returns null.
        /// </summary>
        private Transform SetFoodPointParent(Transform modelTrans)
        {
            Transform foodPointTrans = modelTrans.Find("foodpoint");
            if (foodPointTrans != null)
            {
                foodPointTrans.SetParent(modelTrans.parent);
                modelTrans.SetParent(foodPointTrans);
            } else
            {
                Debug.Log("find foodPoint fail");
            }
            return foodPointTrans;
        }

        /// <summary>
        /// Same inversion as SetFoodPointParent, pivoting the model around its centerpoint node
        /// instead.
        /// </summary>
        private Transform SetCenterPointParent(Transform modelTrans)
        {
            Transform centerPointTrans = modelTrans.Find("centerpoint");
            if (centerPointTrans != null)
            {
                centerPointTrans.SetParent(modelTrans.parent);
                modelTrans.SetParent(centerPointTrans);
            }
            else
            {
                Debug.Log("find centerpoint fail");
            }
            return centerPointTrans;
        }

        /// <summary>
        /// 食物演出到鱼嘴附近立即减少食物&进度
        /// </summary>
        private void RefreshEatNum()
        {
            // Called from OnUpdate when the mouth touches the dropped food. It places the feeding
            // effect, removes the food, unlocks dragging, counts the eat and animates the progress
            // bar; after the last correct food it sends the creature away.
            if (m_loadFishModelObj != null)
            {
                m_foodDestoryEffTrans.gameObject.SetActive(false);
                // The food's centerpoint is projected through the model camera to the screen and
                // then onto the canvas plane, so the 2D feeding effect appears over the 3D food.
                Vector3 centerPos = m_loadFishModelObj.transform.Find("centerpoint").position;
                Vector2 newScreenPos = GetModelCameraScreePos(centerPos);

                Vector3 tempCenterPos;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(m_uiCanvas.transform as RectTransform, newScreenPos, m_uiCanvas.worldCamera, out tempCenterPos);
                m_foodDestoryEffTrans.transform.position = tempCenterPos;

                // Deactivating before the move and reactivating after restarts the effect at its
                // new spot.
                m_foodDestoryEffTrans.gameObject.SetActive(true);
                GameObject.Destroy(m_loadFishModelObj);
                tmc.ChangeNextPoint();
                PlayModuleAudio(HandbookAudioBox.FishEat);

            }


            // These resets run even without a food model, so every call counts as one eat.
            m_loadFishModelObj = null;
            m_fishModelCollider = null;
            isCanEat = true;
            isCanDrag = true;
            m_eatNum++;

            if (m_eatProgress)
            {
                // Target fill is eaten divided by total, e.g. 2 of 3 gives 0.667; the tween runs
                // from the current fill to it over 0.75 s.
                float tempPro = m_eatNum / (float)m_foodList.Count;

                float imgWidth = m_eatProgress.rectTransform.rect.width;

                float tempStarValue = m_eatProgress.fillAmount; //获取进度条fillAmount值

                DOTween.To(() => tempStarValue, value =>
                {
                    m_eatProgress.fillAmount = value;

                    // The head effect tracks the fill edge from the bar's centre: on a 400-unit
                    // bar at value 0.667, x = (0.667 − 0.5) × 400 ≈ 66.7.
                    m_barTopEff.localPosition = new Vector3((value - 0.5f) * imgWidth, 0, 0);
                    // The tween's last step sets exactly the target, so a full bar reaches 1 and
                    // triggers the slide-out.
                    if (value == 1f)
                    {
                        HideAnimation();
                    }
                    // The head effect is hidden at an empty or full bar and shown at every value
                    // between.
                    if (value == 0f || value == 1.0f)
                    {
                        m_barTopEff.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_barTopEff.gameObject.SetActive(true);
                    }

                }, tempPro, 0.75f);
            }
            

            // Once every correct food is counted, the path mover is destroyed so it no longer
            // drives the model, which turns toward the right over 2 s and swims there linearly
            // over 6 s; only then are the effects hidden and OnClickContinue run.
            if (m_eatNum >= m_foodList.Count)
            {
                //鱼嘴的立即减少食物，演出做完倒结束

                GameObject.Destroy(tmc);
                Transform modelTrans = m_fishModelObj.transform;
                modelTrans.DOLookAt(GetFishModelRightPos(), 2);
                modelTrans.DOMove(GetFishModelRightPos(), 6).
                    SetEase(Ease.Linear).OnComplete(() =>
                     {
                         FinishPutDot();

                         m_foodModleEff.SetActive(false);
                         m_foodDestoryEffTrans.gameObject.SetActive(false);    //关闭闭鱼嘴抖动食物动画


                         OnClickContinue();

                     });
            }

            // Moves the guide finger to the next correct card after each eat.
            OnHandleGuideEventOver();
        }
    
        private void OnClickContinue()
        {

            // Reports the time since StudyTime to the practice proxy, then picks the next panel
            // from the practice state.
            HandbookProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<HandbookProxy>();
            RoleDataProxy roleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            PracticeMainProxy mainProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            mainProxy.FinishPracticGetAward(Time.realtimeSinceStartup - StudyTime);
            // This branch covers auto-learn mode with practice unfinished. Handbook_1 and
            // Handbook_2 pass the topic's next creature on to the puzzle panel; Handbook_3 instead
            // advances the state inside the reward callback and opens the balloon panel with the
            // topic's practice name.
            if (!mainProxy.IsFinishState(mainProxy.GetCurPracticeState()) && mainProxy.GetAutoLearn())
            {
                mainProxy.SavePracticeState();//保存进度
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>().AddStudyHandbookCount();
                roleProxy.AddLearnCreatureCount(m_handbookId);

                TopicBean bean = TopicMgr.instance.GetDataById(mainProxy.CurID);
                UIData uiData = new UIData();
                uiData.needHidePanelList.Add(PanelType.HandBookEatPanel);
                uiData.needHidePanelList.Add(PanelType.HandbookInteractivePanel);

                if (mainProxy.GetCurPracticeState() == PracticeStep.Handbook_1)
                {
                    uiData.data = new object[]
                    {
                        bean.Creature2
                    };
                }
                else if (mainProxy.GetCurPracticeState() == PracticeStep.Handbook_2)
                {
                    uiData.data = new object[]
                    {
                        bean.Creature3
                    };
                }
                else if (mainProxy.GetCurPracticeState() == PracticeStep.Handbook_3)
                {
                    Action baloonCallBack = () =>
                    {
                        mainProxy.ChangePracticeState();
                        uiData.data = new object[]
                        {
                            bean.NamePractice
                        };
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.BalloonPanel, uiData);
                    };
                    mainProxy.AutoRewardEffectJumpNext(baloonCallBack);
                    proxy.StudyHandbookRequest(m_handbookId);
                    // Returning here skips the state change and the puzzle panel below.
                    return;
                }

                //学会鱼的图图片名称
                mainProxy.ChangePracticeState();
                // The state advances before the reward effect, and the puzzle panel opens from its
                // callback with the creature id chosen above.
                Action puzzCallBack = () =>
                {
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.HandbookPuzzlePanel, uiData);
                };
                mainProxy.AutoRewardEffectJumpNext(puzzCallBack, false);
            }
            else
            {
                //第二次学会
                if (mainProxy.SavePracticeState())
                {
                    // SavePracticeState's result picks the destination: true leads to the result
                    // panel, false counts a revision and returns to the practice main panel.
                    Action nomalCallBack = () =>
                    {
                        UIData uiData = new UIData();
                        uiData.needHidePanelList.Add(PanelType.HandBookEatPanel);
                        uiData.needHidePanelList.Add(PanelType.HandbookInteractivePanel);
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeResultPanel, uiData);
                    };

                    mainProxy.AutoRewardEffectJumpNext(nomalCallBack, false);
                }
                else
                {
                    roleProxy.AddReviseCreatureCount(m_handbookId);
                    Action nomalCallBack = () =>
                    {
                        UIData uiData = new UIData();
                        uiData.needHidePanelList.Add(PanelType.HandBookEatPanel);
                        uiData.needHidePanelList.Add(PanelType.HandbookInteractivePanel);
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeMainPanel, uiData);
                    };
                    mainProxy.AutoRewardEffectJumpNext(nomalCallBack, false);
                }
            }

            // The study is recorded on every path; the early return for the third handbook
            // creature records it just before returning.
            proxy.StudyHandbookRequest(m_handbookId);
            Debug.Log("EatEnd:学习图鉴完成");
        }

        private void OnBeginDragFood(PointerEventData eventData, int index)
        {
            // Multi-touch is ignored at begin, drag and end alike.
            if (Input.touches.Length > 1)
            {
                return;
            }
            //判断鱼正在移动，在动画的过程中，不能被拖拽
            if (isCanDrag == false)
                return;

            // Both locks must be open: isCanDrag closes during a wrong-food return, isCanEat while
            // a dropped food waits to be eaten.
            if (isCanEat == false)
                return;
            // With a mouse there are no touches, so m_fingerId keeps its previous value.
            if (Input.touches.Length > 0)
                m_fingerId = Input.touches[0].fingerId;


            // Child 1 of the card is hidden for the drag and shown again whenever the card goes
            // back to its slot.
            m_eatObjList[index].GetChild(1).gameObject.SetActive(false);
            // Recording the current position lets a rejected card return to the slot it was
            // dragged from.
            m_originalPointList[index] = m_eatObjList[index].localPosition;

            string fileFoodNameAudioAbName = CreatureParse.GetNameVoice(m_handbookFoodList[index]);
            string fileNameAudioAbName = CreatureParse.GetNameVoiceAB(m_handbookFoodList[index]);



            PlayModuleAudio(HandbookAudioBox.PutFoodDrag);
            PlayNameAudio(m_handbookFoodList[index], m_audioSource);

            Vector2 pos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiCanvas.transform as RectTransform, eventData.position, m_uiCanvas.worldCamera, out pos))
            {
                // Example: pointer at (100, -300) and card at (80, -320) give an offset of (20,
                // 20); while dragging, the card sits at the pointer minus (20, 20).
                m_directVec3 = (Vector3)pos - m_eatRectObjList[index].localPosition;
            }
        }

        private void OnDragFood(PointerEventData eventData, int index)
        {
            if (Input.touches.Length > 1)
            {
                return;
            }
            //判断鱼正在移动，在动画的过程中，不能被拖拽
            if (isCanDrag == false)
                return;

            if (isCanEat == false)
                return;

            //判断触碰点在 屏幕UI平面内的坐标  pos  是一个返回值
            Vector2 pos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiCanvas.transform as RectTransform, eventData.position, m_uiCanvas.worldCamera, out pos))
            {

                // The card follows the pointer in canvas-local space; when the point cannot be
                // mapped, the card stays put for that event.
                m_eatRectObjList[index].localPosition = (Vector3)pos - m_directVec3;
            }
        }
        
        private void OnEndDragFood(PointerEventData eventData, int index)
        {
            // Takes the first touch that has ended or been cancelled; if it is not the finger that
            // began the drag, the event is ignored and the card stays where it was left.
            if (Input.touches.Length > 0)
                foreach (Touch item in Input.touches)
                {
                    if (item.phase == TouchPhase.Canceled ||  item.phase == TouchPhase.Ended)
                    {
                        if (m_fingerId != item.fingerId)
                        {
                            return;
                        }
                        break;
                    }
                }

           
            //判断鱼正在移动，在动画的过程中，不能被拖拽
            if (isCanDrag == false)
                return;

            if (isCanEat == false)
                return;

            // Marks the layout dirty so the group repositions the cards on its next rebuild.
            LayoutRebuilder.MarkLayoutForRebuild(m_layoutRectTransform);

            Transform tempEatTrans = m_eatObjList[index];

            Vector2 pos;
            bool isEnter = RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiCanvas.transform as RectTransform, eventData.position, m_uiCanvas.worldCamera, out pos);
            Rect rect = (m_uiCanvas.transform as RectTransform).rect;
            float canvasHeight = rect.height;
            float halfCanHeight = canvasHeight / 2;
            Rect bgRect = m_bottomBgTrans.rect;
            // The threshold is the top of the bottom strip in canvas-local y: a 1334-high canvas
            // and a 300-high strip give −(667 − 300) = −367, so a release at y −500 sends the card
            // back and one at y 0 counts as dropped on the water.
            float maxBgHeight = -(halfCanHeight - bgRect.height);
            /*当触碰点UI坐标在屏幕坐标外和在UIpanel的下方 食物回原位 */
            if (isEnter && pos.y < maxBgHeight)
            {

                tempEatTrans.GetChild(1).gameObject.SetActive(true);

                tempEatTrans.localPosition = m_originalPointList[index];
                return;
            }

            //没有放到正确的食物点上
            if (m_foodList.Contains(m_handbookFoodList[index]) == false)
            {

                // Wrong food: dragging stays locked while the card shakes for 0.3 s and glides
                // back over 0.5 s, and unlocks with a layout rebuild only after the glide ends.
                PlayModuleAudio(HandbookAudioBox.PutFoodWrong);
                isCanDrag = false;
                tempEatTrans.DOShakeRotation(0.3f, 90f, 10, 90, true).SetEase(Ease.Linear).OnComplete(() =>
                {
                    tempEatTrans.GetChild(1).gameObject.SetActive(true);
                    tempEatTrans.DOLocalMove(m_originalPointList[index], 0.5f).OnComplete(() =>
                    {
                        isCanDrag = true;
                        LayoutRebuilder.ForceRebuildLayoutImmediate(m_layoutRectTransform);
                    });
                });
                return;
            }
            //食物消失图片；进度条动画
            tempEatTrans.gameObject.SetActive(false);

            // Correct food: the card is hidden for good and both locks stay closed until
            // RefreshEatNum reopens them after the creature eats it.
            isCanEat = false;
            isCanDrag = false;

            PlayModuleAudio(HandbookAudioBox.PutFoodSuc);

            Vector3 modelPos;
            // Chooses the screen point for the model's world position: the adjusted pos when
            // IsCanDragDownArea returns false, otherwise the raw pointer position.
            if (!IsCanDragDownArea(eventData, out pos))
            {
                modelPos = GetModelCameraWorldPos(pos);
            }
            else
            {
                modelPos = GetModelCameraWorldPos(eventData.position);
            }

            string tempAbname = CreatureParse.GetSamesizePrefabAbName(m_handbookFoodList[index]);

            string assetname = CreatureParse.GetModel(m_handbookFoodList[index]) + "_samesize.prefab";

            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            Action<GameObject> tempAction = (GameObject tempPrefab) =>
            {
               
                // Instantiates the food model at the drop point, adds FoodFishMoveComp to
                // non-plant foods, parents it under the panel and exposes its BoxCollider, which
                // arms the eat test in OnUpdate.
                m_loadFishModelObj = GameObject.Instantiate(tempPrefab);
                ChangeMatShader(m_handbookFoodList[index], m_loadFishModelObj);
                InitDragFoodModelScaleAngle(m_loadFishModelObj, m_handbookFoodList[index]);
                m_loadFishModelObj.transform.position = modelPos;

                if (!IsPlant(m_handbookFoodList[index]))
                {
                    m_loadFishModelObj.AddComponent<FoodFishMoveComp>();
                }
                Transform loadFishPosePointTrans = m_loadFishModelObj.transform;
                loadFishPosePointTrans.SetParent(Transform);
                m_fishModelCollider = loadFishPosePointTrans.GetComponent<BoxCollider>();

                Vector3 centerPos = GetFishCenterPoint(m_loadFishModelObj);
                Vector3 worldPos;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(m_uiCanvas.transform as RectTransform, eventData.position, m_uiCanvas.worldCamera, out worldPos);
                // The ui_play effect is reused once it exists, and toggling it off and on restarts
                // it at the drop point; the first drop creates it asynchronously.
                if (m_foodModleEff != null)
                {
                    m_foodModleEff.transform.position = worldPos;
                    m_foodModleEff.SetActive(false);
                    m_foodModleEff.SetActive(true);
                }
                else
                {
                    GenerateEffect("ui_play", GetEffAbName("ui_play"), (GameObject effObj) =>
                    {
                        m_foodModleEff = effObj;
                        m_foodModleEff.transform.position = worldPos;
                    });
                }
                DOTween.Kill(tweenId);
                // The dropped food becomes the path mover's target transform.
                tmc.ChangeTargetPoint(loadFishPosePointTrans);
            };
            resMgr.LoadAssetAsync<GameObject>(assetname, tempAbname, (GameObject tempPrefab) =>
            {
                // If the food's prefab is missing, the creature's own samesize prefab is loaded
                // instead.
                if (tempPrefab == null)
                {
                    string val = CreatureParse.GetModel(m_handbookId) + "_samesize.prefab";
                    string abname = CreatureParse.GetSamesizePrefabAbName(m_handbookId);
                    resMgr.LoadAssetAsync<GameObject>(val, abname, tempAction);
                } else
                {
                    tempAction(tempPrefab);
                }
                

            });
        }

        /// <summary>
        /// Plants keep zero rotation at scale 1; other creatures turn 90° about Y at the 0.6 scale
        /// from GetScale.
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
                go.transform.eulerAngles = new Vector3(0, 90, 0);
            }
        }

        private void OnClickDownFood(PointerEventData eventData, int index)
        {
            // Pressing a card plays its name; a drag start plays it again along with the drag
            // sound.
            PlayNameAudio(m_handbookFoodList[index], m_audioSource);
        }

        /// <summary>
        /// 播放食物特效
        /// </summary>
        private void GenerateEffect(string effectName, string effAbName, Action<GameObject> callbackFun)
        {
            // Appends .prefab, loads it asynchronously and instantiates it; a missing prefab drops
            // the callback without calling it.
            string str = effectName + ".prefab";
            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(str, effAbName, (GameObject tempPrefab) =>
            {
                if (tempPrefab == null)
                {
                    return;
                }
                GameObject tempObj = GameObject.Instantiate(tempPrefab);
                if (callbackFun != null)
                {
                    callbackFun(tempObj);
                }
            });
        }
        /// <summary>
        /// 动态调整食物模型的中心锚点
        /// </summary>
        /// <param name="fishModel"></param>
        /// <returns></returns>
        private Vector3 GetFishCenterPoint(GameObject fishModel)
        {
            Vector3 fishCenterWorldPoint;
            // Throws if the model has no centerpoint child.
            fishCenterWorldPoint = fishModel.transform.Find("centerpoint").position;

            return fishCenterWorldPoint;
        }
        
        private Vector3 GetScale(int handbookId)
        {
            if(IsPlant(handbookId))
            {
                // Plants keep full size; every other food model is shrunk to 0.6.
                return Vector3.one;
            }
            return Vector3.one * 0.6f;
        }

        /// <summary>
        /// 获取食物集合
        /// </summary>
        /// <param name="handbookId">海域物种表Id</param>
        /// <returns></returns>
        private List<int> GetFoodList(int handbookId)
        {
            // Builds the card list and appends the correct ids to m_foodList along the way.
            List<int> tempList = new List<int>();
            OceanCreatureBean oceanCreatureBean = OceanCreatureMgr.instance.GetDataById(handbookId);


            int[] foodList = new int[] { oceanCreatureBean.Food1, oceanCreatureBean.Food2, oceanCreatureBean.Food3 };
            int[] notFoodList = new int[] { oceanCreatureBean.NotFood1, oceanCreatureBean.NotFood2, oceanCreatureBean.NotFood3, oceanCreatureBean.NotFood4 };
            for (int i = 0; i < foodList.Length; i++)
            {
                int eatId = foodList[i];
                // Correct foods end at the first 0, so Food3 is ignored when Food2 is 0.
                if (eatId == 0)
                    break;
                m_foodList.Add(eatId);

                tempList.Add(eatId);
            }
            // Pads the list to five with wrong foods taken in NotFood order, e.g. two correct
            // foods take NotFood1 to NotFood3.
            int getDifSize = 5 - tempList.Count;

            for (int i = 0; i < getDifSize; i++)
            {
                tempList.Add(notFoodList[i]);
            }
            //打乱食物集合
            int rand1 = 0;
            int value = 0;
            System.Random rand = new System.Random();

            // Each position is swapped with a randomly drawn one, moving correct foods off the
            // front slots.
            for (int i = 0; i < tempList.Count; i++)
            {
                rand1 = rand.Next(0, tempList.Count - 1);

                if (rand1 != i)
                {
                    value = tempList[i];
                    tempList[i] = tempList[rand1];
                    tempList[rand1] = value;
                }
            }

            return tempList;
        }

        /// <summary>
        /// 加载背景板 
        /// </summary>
        /// <param name="handbookId"></param>
        private void LoadBgModel(int handbookId, Action callbackFun)
        {
            // The background prefab comes from the creature's first area, Area1.
            OceanCreatureBean tempBeanCreature = OceanCreatureMgr.instance.GetDataById(handbookId);
            OceanCreatureAreaBean tempBeanArea = OceanCreatureAreaMgr.instance.GetDataById(tempBeanCreature.Area1);

            GeneratePrefab(tempBeanArea.AreaImage, tempBeanArea.AreaImageAbname, (GameObject obj) =>
            {
                Transform tempParent = this.Transform.Find("bgNode");
                obj.transform.SetParent(tempParent);
                // Position and rotation are reset in world space after parenting, scale in local
                // space.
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
            Camera bgCamera = bgArea.transform.Find("Camera").GetComponent<Camera>();
            // Camera depth 1 renders the background camera after cameras of lower depth.
            bgCamera.depth = 1f;
        }

        /// <summary>
        /// 播放背景地图预制体
        /// </summary>
        /// <param name="prefabName"></param>
        /// <param name="abName"></param>
        /// <returns></returns>
        private void GeneratePrefab(string prefabName, string abName, Action<GameObject> callbackFun)
        {
            // Same load-and-instantiate step as GenerateEffect; a null prefab ends silently and
            // the callback is never called.
            string str = prefabName + ".prefab";
            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(str, abName, (GameObject tempPrefab) =>
            {
                if (tempPrefab == null)
                {
                    return;
                }
                GameObject tempObj = GameObject.Instantiate(tempPrefab);
                if (callbackFun != null)
                {
                    callbackFun(tempObj);
                }
            });
        }

        /// <summary>
        /// 获取当前引导的正确食物节点
        /// </summary>
        /// <returns></returns>
        public bool GetCurRightAnswerTrans(out Transform trans)
        {
            // Slot indices of correct cards in display order, e.g. ids [7, 3, 9, 4, 5] with
            // correct {3, 5} give [1, 4]; m_guideNum 0 selects slot 1, 1 selects slot 4, and 2
            // returns false.
            List<int> tempGuideList = new List<int>();
            for (int i = 0; i < m_handbookFoodList.Count; i++)
            {
                int tempVal = m_handbookFoodList[i];
                if (m_foodList.Contains(tempVal))
                {
                    tempGuideList.Add(i);
                }
            }

            trans = null;
            if (m_guideNum >= tempGuideList.Count)
            {
                return false;
            }

            int index = tempGuideList[m_guideNum];
            trans = m_eatObjList[index].transform;
            return true;
        }

        private void OnHandleGuideEvent()
        {
            GuideContentProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            // Runs only when the guide flow for the food step has to be entered.
            if (!proxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_HANDBOOK_FOOD))
            {
                return;
            }

            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(Utils.GetAssetName("GuideFinger", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidefinger", (GameObject prefab) =>
            {
                // The ripple load is nested so both prefabs are at hand together; a null finger
                // prefab or no remaining correct card aborts without creating anything.
                resMgr.LoadAssetAsync<GameObject>(Utils.GetAssetName("finger_ripple", AssetSuffixEnum.prefab), "maps_tropic01_effect_finger_ripple", (GameObject ripplePrefab) =>
                {
                    if (prefab == null)
                    {
                        return;
                    }

                    Transform curTrans;
                    if (!GetCurRightAnswerTrans(out curTrans))
                    {
                        return;
                    }

                    m_guideFinger = GameObject.Instantiate(prefab);
                    m_guideFinger.name = GuideEventType.GUIDE_HANDBOOK_FOOD.ToString();

                    m_guideFinger.transform.SetParent(curTrans, false);
                    m_guideFinger.transform.localPosition = Vector3.zero;
                    m_guideFinger.SetActive(true);

                    m_fingerRipple = GameObject.Instantiate(ripplePrefab);
                    m_fingerRipple.name = "finger_ripple";
                    m_fingerRipple.transform.SetParent(curTrans.transform, false);
                    m_fingerRipple.transform.localPosition = Vector3.zero;
                    m_fingerRipple.SetActive(true);

                    // Its own sorting canvas draws the finger above the cards, with order
                    // LayerType + 10 on a sorting layer named after LayerType.
                    var finger_canvas = m_guideFinger.AddComponent<Canvas>();
                    finger_canvas.overrideSorting = true;
                    finger_canvas.sortingOrder = (int)LayerType + 10;
                    finger_canvas.sortingLayerName = LayerType.ToString();

                    // The selected card pulses between its scale and 1.1 every second, back and
                    // forth with no end.
                    m_guideScaleTweener = curTrans.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

                    // The finger's move starts after a delay of 600 on TimerHeap, then loops every
                    // 2 s toward the world origin, restarting from its start each time.
                    Core.TimerHeap.AddTimer(600, 0, () =>
                    {
                        m_guideTweener = m_guideFinger.transform.DOMove(Vector3.zero, 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
                    });

                });
            });
        }

        private void OnHandleGuideEventOver()
        {
            GuideContentProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            // Nothing happens once the guide is finished or when the food step is not saved as
            // finished.
            if (proxy.IsFinishGuide())
            {
                return;
            }

            if (!proxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_HANDBOOK_FOOD))
            {
                return;
            }

            m_guideNum += 1;
            Transform curTransform;
            if (GetCurRightAnswerTrans(out curTransform))
            {
                m_guideFinger.transform.SetParent(curTransform, false);
                m_guideFinger.transform.localPosition = Vector3.zero;
                m_guideFinger.SetActive(true);

                m_fingerRipple.transform.SetParent(curTransform, false);
                m_fingerRipple.transform.localPosition = Vector3.zero;
                m_fingerRipple.SetActive(true);

                // Sets the looping move's start to the finger's new position so it loops from the
                // new card.
                m_guideTweener.ChangeStartValue(m_guideFinger.transform.position, -1);

                if (m_guideScaleTweener != null)
                {
                    // The old card's pulse is paused and a new pulse starts on the new card.
                    m_guideScaleTweener.Pause();
                    m_guideScaleTweener = curTransform.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                }
            }
            else
            {
                // No correct card is left: the finished step is reported and the finger hidden.
                EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_HANDBOOK_FOOD);
                m_guideFinger.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Has an empty body, so the call at the start of Show does nothing.
        /// </summary>
        private void BuriedPointStarEat()
        {
        }
    }
}
