/*
 * Runs the handbook puzzle screen for one ocean creature. Show loads the creature's area
 * background, points the model camera at a new render texture and fills in the name. Once the
 * background is loaded, the narration starts either at once (when opened by a user click) or when
 * the interlude-over event arrives; the loaded model moves and orbits for the narration's length.
 * When that motion ends, the model is hidden and the creature's puzzle card is loaded, and a
 * draggable piece is filled from a randomly chosen unplaced slot. A drop within 100 screen pixels
 * reveals that slot and moves on to the next one. When m_puzzleIndexList is empty, the completion
 * flow hands off to the food panel; tweens tagged tweenId and timers in m_timerList are cleaned up
 * in Hide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using ExcelParser;
using UnityEngine.EventSystems;
using Common;
using ResourceLoader;
using proxy;

namespace UI
{
    /// <summary>
    /// Members used here but not declared in this class, such as m_modelCamera, m_handbookId,
    /// m_disCamera, LayerType, PlayModuleAudio and the put-dot calls, come from HandbookPanelBase.
    /// </summary>
    public class HandbookPuzzlePanel : HandbookPanelBase
    {
        #region 变量
        /// <summary>
        /// Child index of the puzzle card slot that matches the piece being dragged; it stays -1
        /// until the first piece is picked, and the drag handlers read it to find the target slot.
        /// </summary>
        private int m_fishPuzzleIndex = -1;
        private Transform m_backBtnTrans;
        private Button m_backBtn;
        private Transform m_fishNameNodeTrans;
        private Transform m_fishEnNameNode;
        private Transform m_fishChNameNode;
        private Text m_fishEnNameText;
        private Text m_fishChNameText;
        private int m_moveSpeed = 3;
        private Vector3 m_fishModelLeftPos;
        private Vector3 m_fishModelRightPos;
        private Vector3 m_fishModelCenterPos;

        private Image m_puzzleImage;
        private GameObject m_effectObj;
        private GameObject m_endEffectObj;
        private GameObject m_fishModelObj;
        private Transform m_fishPuzzleTran;
        private Transform m_fishPuzzleGrayTran;
        private Transform m_fishPuzzleNormalTrans;

        private RectTransform m_puzzleRect;
        private GameObject m_puzzleEffectObj;
        private Vector2 m_puzzleOriginalPoint;
        /// <summary>
        /// Tint for the target slot while a piece is dragged: black at 35% alpha, so the slot shows
        /// as a faint silhouette; both drop outcomes set it back to white.
        /// </summary>
        private Color m_grayColor = new Color(0, 0, 0, 0.35f);
        private Image m_puzzleChildImg;

        private float m_rotateTime = 10;//模型自转时间
        private float m_move2CenterTime = 5f;//模型移动到中心所用时间

        private RectTransform m_uiRectTrans;
        /// <summary>
        /// Offset from the pointer to the piece, taken at drag start so the piece keeps its grip
        /// point instead of snapping its centre under the finger.
        /// </summary>
        private Vector3 m_directVec3;

        /// <summary>
        /// Card slot indices not yet placed. It is filled with 0..childCount-1 when the card loads,
        /// and one random entry is removed per piece. An empty list means the puzzle is complete.
        /// </summary>
        private List<int> m_puzzleIndexList = new List<int>();
        private Transform m_bgNode;
        private RawImage m_modelRawImg;
        private GameObject m_descNode;
        private LocalizedText m_enDescText;
        private LocalizedText m_chDescText;
        private Transform m_fishModelRootTrans;
        private AudioSource m_audioSource;
        /// <summary>
        /// Only the most recent rotation coroutine is kept, so the back button can stop it.
        /// </summary>
        private IEnumerator m_puzzFishMove;
        /// <summary>
        /// Shared id for the model and card tweens, so Hide can stop all of them with one
        /// DOTween.Kill; the back button wobble uses its own "btnTween" id and is not covered.
        /// </summary>
        private const string tweenId = "puzzlePanelTween";
        private Dictionary<string, AudioClip> m_clipDir = new Dictionary<string, AudioClip>();
        private Transform m_puzzleFrameBg;
        private FishEntity m_fishEn;
        /// <summary>
        /// Time.time of the last back click that started the wobble; a second click within 2.5 s of
        /// it leaves the panel.
        /// </summary>
        private float clickTime = 0;
        private string m_nameVoiceStr;
        private string m_desVoiceStr;
        /// <summary>
        /// TimerHeap handles for delayed actions; Hide deletes each one.
        /// </summary>
        private List<uint> m_timerList = new List<uint>();
        /// <summary>
        /// Set from the optional second Show argument; when true the narration starts as soon as
        /// the background is ready instead of waiting for the interlude event.
        /// </summary>
        private bool m_isUserClickEnter = false;
        private RenderTexture m_rTexture;
        private List<uint> tList = new List<uint>();
        /// <summary>
        /// Saved state for the W-key speed-up: the scale before the first press is kept so Hide can
        /// restore it once.
        /// </summary>
        private bool m_timeScaleChanged = false;
        private float m_savedTimeScale;

        #endregion

        /// <summary>
        /// Sets the layer, show type and the bundle and prefab the UI system loads for this panel.
        /// </summary>
        public HandbookPuzzlePanel()
            : base()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_handbookpuzzlepanel";
            AssetName = "HandbookPuzzlePanel.prefab";
            HideNeedDestory = true;
        }

        #region UI生命周期方法

        /// <summary>
        /// Caches nodes by path inside the panel prefab; if a path changes, Find returns null and
        /// the following GetComponent call throws.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            m_curPanelType = HandbookPanelType.PuzzlePanel;

            m_bgNode = Transform.Find("bgNode");
            m_backBtnTrans = Transform.Find("back_btn");
            m_backBtn = m_backBtnTrans.GetComponent<Button>();
            m_fishNameNodeTrans = Transform.Find("fishNameNode");
            m_fishEnNameNode = m_fishNameNodeTrans.Find("enName");
            m_fishChNameNode = m_fishNameNodeTrans.Find("chName");
            m_modelRawImg = Transform.Find("modelRawImg").GetComponent<RawImage>();
            m_descNode = Transform.Find("desc").gameObject;
            m_enDescText = Transform.Find("desc/enText").GetComponent<LocalizedText>();
            m_chDescText = Transform.Find("desc/chText").GetComponent<LocalizedText>();
            // Needs m_modelCamera to be assigned already; the InitModelCameraData override below
            // is what assigns it.
            m_fishModelRootTrans = m_modelCamera.gameObject.transform.Find("fishModel");
            m_audioSource = Transform.GetComponent<AudioSource>();
            m_puzzleFrameBg = Transform.Find("puzzleBg");

            Transform tempTrans = Transform.Find("puzzleBg/puzzle");
            m_puzzleImage = tempTrans.GetComponent<Image>();
            m_puzzleRect = tempTrans.GetComponent<RectTransform>();
            // World position of the piece at init; a missed drop snaps the piece back here.
            m_puzzleOriginalPoint = m_puzzleRect.position;

            // The canvas rect is the space that pointer positions are converted into while
            // dragging.
            m_uiRectTrans = UIManager.GetInstance().Canvas.GetComponent<RectTransform>();
            // All three drag phases are handled on the single reusable piece image.
            EventTriggerListener.Get(m_puzzleImage.gameObject).onBeginDrag = OnBeginDragPuzzle;
            EventTriggerListener.Get(m_puzzleImage.gameObject).onDrag = OnDragPuzzle;
            EventTriggerListener.Get(m_puzzleImage.gameObject).onEndDrag = OnEndDragPuzzle;

            m_backBtn.onClick.AddListener(OnClickPuzzleBack);
        }

        protected override void InitModelCameraData()
        {
            base.InitModelCameraData();
            // Runs after the base call, so this camera replaces whatever the base assigned.
            m_modelCamera = Transform.Find("PuzzleModelCam").GetComponent<Camera>();
        }

        public override void EnterAnimation(Action onComplete)
        {
            base.EnterAnimation(onComplete);
            PlayEnterAnimaiton();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            // Second way to start the narration: the interlude-over event runs LoadPlayAudios
            // whatever the value of m_isUserClickEnter.
            EventDispatcher.AddEventListener("PracticeMainEventType.MsgPracticeInterludeOver", OnTrassionEnd);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("PracticeMainEventType.MsgPracticeInterludeOver", OnTrassionEnd);
        }

        private void OnTrassionEnd()
        {
            Debug.LogError("--**--:" + Time.realtimeSinceStartup + "OnTrassionEnd");
            LoadPlayAudios();
        }

        /// <summary>
        /// data.data[0] must be the creature id as an int, and data.data[1] may be a bool. Fog is
        /// turned off here; in the shown code it is turned back on only on the exit to the learn
        /// panel. The render texture and name are set up straight away, and the rest waits for the
        /// background load.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            RenderSettings.fog = false;
            StudyTime = Time.realtimeSinceStartup;
            m_handbookId = (int)data.data[0];
            // Without a second item, m_isUserClickEnter keeps whatever value it already had.
            if (data.data.Length >= 2)
            {
                m_isUserClickEnter = (bool)data.data[1];
            }
            StartNameTeachPutDot();
            m_nameVoiceStr = CreatureParse.GetNameVoice(m_handbookId);
            m_desVoiceStr = CreatureParse.GetBriefDescriptionVoice(m_handbookId);
            LoadBgModel(m_handbookId, () =>
            {
                // In the ocean game the world camera is turned off, so only the loaded background
                // and the model camera render.
                if (TSingletonM<Main>.GetInstance().CurGameState == GameState.OceanGame)
                {
                    OceanWorldManager.GetInstance().ShowOceanCamera(false);
                }
                EnterAnimation(null);
                GameObject.SetActive(true);
                // Background music comes from audio table row 140012; its file name gets the ogg
                // suffix before the play event is sent.
                AudioFilesBean audioBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140012);
                string audioName = Common.Utils.GetAssetName(audioBean.AudioName, AssetSuffixEnum.ogg);
                string abName = audioBean.AbName;
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", audioName, abName);
                if (m_isUserClickEnter)
                {
                    Debug.LogError("--**--:" + Time.realtimeSinceStartup + " show");
                    LoadPlayAudios();
                }
                if (showCallback != null)
                {
                    showCallback();
                    // The practice proxy flag is set only when a show callback was supplied.
                    TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.PracticeMainProxy>().bEnterTask = true;
                }
            });
            SetCameraRenTexture();
            SetFishModelName(m_handbookId);
        }

        /// <summary>
        /// Tears down in this order: stop the panel's sound, hide through the base, destroy the
        /// model, kill the tweenId tweens, delete the timers, stop multi-clip playback, restore any
        /// changed time scale, and free the render texture.
        /// </summary>
        public override void Hide()
        {
            EventDispatcher.TriggerEvent<AudioSource>("SettingEvent.StopLogicSound", m_audioSource);
            base.Hide();
            UnityEngine.Object.Destroy(m_fishModelObj);
            DOTween.Kill(tweenId);
            foreach (var item in m_timerList)
            {
                TimerHeap.DelTimer(item);
            }
            AudioMultiPlay.StopMulSound();
            if (m_timeScaleChanged)
            {
                Time.timeScale = m_savedTimeScale;
                m_timeScaleChanged = false;
            }
            if (m_rTexture != null)
            {
                GameObject.Destroy(m_rTexture);
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            // Debug shortcut: W runs time five times faster and empties the remaining slots, so
            // GeneratePuzzle goes straight into its completion branch.
            if (Input.GetKeyDown(KeyCode.W))
            {
                if (!m_timeScaleChanged)
                {
                    m_savedTimeScale = Time.timeScale;
                    m_timeScaleChanged = true;
                }
                Time.timeScale = 5;
                m_puzzleIndexList.Clear();
                GeneratePuzzle();
            }
        }

        /// <summary>
        /// From() makes each tween start at the offset and return to the current layout. The back
        /// button comes in from 200 units left, the name from 500 above and the description from
        /// 500 below. The description also fades in from 0 to 1 over 0.5 s.
        /// </summary>
        public void PlayEnterAnimaiton()
        {
            //动画播放
            m_backBtnTrans.DOBlendableLocalMoveBy(new Vector3(-200, 0, 0), 0.5f).From();
            m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 500, 0), 0.5f).From();
            RefreshDesc();
            m_descNode.transform.DOBlendableLocalMoveBy(new Vector3(0, -500, 0), 0.5f).From();
            CanvasGroup canvasGroup = m_descNode.GetComponent<CanvasGroup>();
            DOTween.To(() => { return 0f; }, x => { canvasGroup.alpha = x; }, 1f, 0.5f);
        }

        /// <summary>
        /// Mirror of the enter animation: the same offsets are applied forward and the description
        /// fades from 1 to 0. The puzzle frame is also shown and slid 600 units right.
        /// </summary>
        void HideAnimation()
        {
            m_backBtnTrans.DOBlendableLocalMoveBy(new Vector3(-200, 0, 0), 0.5f);
            m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 500, 0), 0.5f);
            m_descNode.transform.DOBlendableLocalMoveBy(new Vector3(0, -500, 0), 0.5f);
            CanvasGroup canvasGroup = m_descNode.GetComponent<CanvasGroup>();
            DOTween.To(() => { return 1f; }, x => { canvasGroup.alpha = x; }, 0f, 0.5f);

            m_puzzleFrameBg.gameObject.SetActive(true);
            m_puzzleFrameBg.DOBlendableLocalMoveBy(new Vector3(600, 0, 0), 0.5f);
        }
        #endregion

        #region 事件方法
        /// <summary>
        /// Converts the pointer to canvas-local coordinates and records the offset to the piece. It
        /// then shows the matching slot, chosen by m_fishPuzzleIndex, in the gray tint as a drop
        /// hint.
        /// </summary>
        void OnBeginDragPuzzle(PointerEventData eventData)
        {
            Vector2 localPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiRectTrans, eventData.position, UIManager.GetInstance().Canvas.worldCamera, out localPos))
            {
                m_directVec3 = (Vector3)localPos - m_puzzleRect.localPosition;
                m_puzzleChildImg = m_fishPuzzleTran.GetChild(m_fishPuzzleIndex).GetComponent<Image>();
                m_puzzleChildImg.gameObject.SetActive(true);
                m_puzzleChildImg.color = m_grayColor;
            }
        }

        /// <summary>
        /// Keeps the grip offset. For example, with an offset of (20,10), a pointer at (150,60)
        /// puts the piece at (130,50).
        /// </summary>
        void OnDragPuzzle(PointerEventData eventData)
        {
            Vector2 localPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiRectTrans, eventData.position, UIManager.GetInstance().Canvas.worldCamera, out localPos))
            {
                m_puzzleRect.localPosition = (Vector3)localPos - m_directVec3;
            }
        }

        /// <summary>
        /// The piece is moved under the card first. The piece and the target slot are then compared
        /// in screen pixels: 60 px apart counts as a correct drop, while 150 px apart sends the
        /// piece back to its start and hides the slot again.
        /// </summary>
        void OnEndDragPuzzle(PointerEventData eventData)
        {
            m_puzzleImage.transform.SetParent(m_fishPuzzleTran);
            Transform tempChildTra = m_fishPuzzleTran.GetChild(m_fishPuzzleIndex);
            if (!tempChildTra) return;
            RectTransform tempChildRect = tempChildTra.GetComponent<RectTransform>();
            Vector3 m_puzzlePos = UIManager.GetInstance().Canvas.worldCamera.WorldToScreenPoint(m_puzzleRect.position);
            Vector3 childPos = UIManager.GetInstance().Canvas.worldCamera.WorldToScreenPoint(tempChildRect.position);

            if (Vector2.Distance(m_puzzlePos, childPos) <= 100)
            {
                PlayModuleAudio(HandbookAudioBox.PuzzleSuc, ".ogg");
                // This picks the next piece, changing m_fishPuzzleIndex, before the slot is
                // revealed. The reveal still uses tempChildTra and m_puzzleChildImg, which were
                // captured for the piece just dropped, so it targets the right slot.
                GeneratePuzzleReconstruct();
                tempChildTra.gameObject.SetActive(true);
                m_puzzleChildImg.color = Color.white;
                // The star effect is loaded once and reused; switching it off and on again
                // restarts it at the new slot.
                if (m_puzzleEffectObj)
                {
                    m_puzzleEffectObj.transform.position = tempChildTra.position;
                    m_puzzleEffectObj.SetActive(false);
                    m_puzzleEffectObj.SetActive(true);
                }
                else
                {
                    // The load is asynchronous, so the position is set in the callback from the
                    // captured slot transform.
                    GenerateEffect("puzzle_stars", GetEffAbName("puzzle_stars"), obj =>
                    {
                        m_puzzleEffectObj = obj;
                        m_puzzleEffectObj.transform.position = tempChildTra.position;
                        m_puzzleEffectObj.transform.SetParent(Transform);
                    });
                }
            }
            else
            {
                PlayModuleAudio(HandbookAudioBox.PuzzleWrong, ".ogg");
                // A wrong drop returns the piece to the panel root at the position recorded in
                // Init.
                m_puzzleImage.transform.SetParent(Transform);
                m_puzzleRect.position = m_puzzleOriginalPoint;
                if (m_puzzleChildImg)
                {
                    m_puzzleChildImg.color = Color.white;
                    m_puzzleChildImg.gameObject.SetActive(false);
                }

            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Only Chinese and English are handled: the node for the current language is shown and the
        /// other hidden. Any other language leaves both nodes unchanged. In both cases the text
        /// comes from CreatureParse.GetName.
        /// </summary>
        void SetFishModelName(int fishID)

        {
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                m_fishChNameNode.gameObject.SetActive(true);
                m_fishEnNameNode.gameObject.SetActive(false);
                OceanCreatureDes_zh_CNBean chDesBean = ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(fishID);
                OceanCreatureDes_enBean enDesBean = ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(fishID);
                m_fishChNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(fishID);
            }
            else if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                m_fishChNameNode.gameObject.SetActive(false);
                m_fishEnNameNode.gameObject.SetActive(true);
                OceanCreatureDes_enBean enDesBean = ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(fishID);
                m_fishEnNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(fishID);
            }
        }

        /// <summary>
        /// Loads "&lt;model&gt;_samesize.prefab", then sets shaders, scale and angle, and re-roots
        /// the model on its "centerpoint" child, storing that pivot in m_fishModelObj. Positioning
        /// and the callback wait one frame on the Main coroutine runner. If the prefab is null the
        /// callback never runs, and the narration motion does not start.
        /// </summary>
        void GenerateFishModel(int creatureId, Action cb)
        {
            string prefabName = CreatureParse.GetModel(creatureId) + "_samesize.prefab";
            string samesizeAB = CreatureParse.GetSamesizePrefabAbName(creatureId);
            var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(prefabName, samesizeAB, (tempPrefab) =>
            {
                if (tempPrefab == null)
                    return;
                GameObject tempObj = GameObject.Instantiate(tempPrefab);
                ChangeMatShader(m_handbookId, tempObj);
                InitShowModelScaleAndAngle(tempObj, creatureId);
                GameObject fishObj = SetCenterParent(tempObj);
                m_fishModelObj = fishObj;
                IEnumerator delayCallAction = WaitItor(delegate ()
                {
                    SetStartPosition(m_fishModelObj, m_handbookId);
                    m_fishModelObj.transform.SetParent(m_fishModelRootTrans);
                    if (cb != null)
                        cb();
                });
                TSingletonM<Main>.GetInstance().StartCoroutine(delayCallAction);
            });
        }

        IEnumerator WaitItor(Action cb)
        {
            // Yielding 0 defers the callback to the next frame.
            yield return 0;
            if (cb != null)
                cb();
        }

        /// <summary>
        /// Turns the "centerpoint" child into the model's parent, so moves and rotations pivot
        /// around that point; the pivot object is returned.
        /// </summary>
        GameObject SetCenterParent(GameObject go)
        {
            Transform parent = go.transform.Find("centerpoint");
            if (parent == null)
                Debug.LogError("未找到中心点！" + go.gameObject.name);
            parent.SetParent(go.transform.parent);
            go.transform.SetParent(parent);
            return parent.gameObject;
        }

        void SetStartPosition(GameObject go, int creatureId)
        {
            // Plants start at the centre position; all other creatures start at the right position
            // and move in.
            if (IsPlant(creatureId))
                go.transform.position = GetFishModelCenterPos();
            else
                go.transform.position = GetFishModelRightPos();
        }

        /// <summary>
        /// Multiplies the existing scale by the creature's show scale. Plants face forward with
        /// zero rotation; others are turned -90° around Y.
        /// </summary>
        void InitModel(GameObject go, int creatureId)
        {
            go.transform.localScale *= GetShowCreatureScale(creatureId);
            if (IsPlant(creatureId))
                go.transform.eulerAngles = Vector3.zero;
            else
                go.transform.eulerAngles = new Vector3(0, -90, 0);
        }

        /// <summary>
        /// t is the total motion time taken from the narration callback. A plant scales up from 0
        /// over 3 s, then spins 360° over the remaining t-3 s; for t=12 that is 3 s of growth and a
        /// 9 s spin. Any other creature moves in and orbits for t seconds. Both paths then switch
        /// to the puzzle: the model is hidden and the card is loaded.
        /// </summary>
        void ModelStartTween(float t)
        {
            float totalTime = t;
            if (IsPlant(m_handbookId))
            {
                m_fishModelObj.transform.DOScale(0, 3).From().OnComplete(() =>
                {
                    Vector3 targetVec3 = new Vector3(0, 360f, 0);
                    m_fishModelObj.transform.DOBlendableLocalRotateBy(targetVec3, totalTime - 3, RotateMode.LocalAxisAdd).SetId(tweenId).OnComplete(() =>
                    {
                        FinishPutNameTeachPutDot();
                        PlayModuleAudio(HandbookAudioBox.BecamePic, ".ogg");
                        Debug.LogError("--**--:" + Time.realtimeSinceStartup + " isPlant");
                        GenerateFisImg();
                        m_fishModelObj.SetActive(false);
                        ShowOrHideDesc(false);
                    });
                }).SetId(tweenId);
            }
            else
            {
                StartFishMove(m_fishModelObj.transform, totalTime, () =>
                {
                    FinishPutNameTeachPutDot();
                    PlayModuleAudio(HandbookAudioBox.BecamePic, ".ogg");
                    Debug.LogError("--**--:" + Time.realtimeSinceStartup + " isFish");
                    GenerateFisImg();
                    m_fishModelObj.SetActive(false);
                    ShowOrHideDesc(false);
                });

            }
        }

        /// <summary>
        /// Splits moveTime in proportion to path length. For example, with m_disCamera=4 the orbit
        /// is about 12.57 long; with a straight segment of 5, a 10 s total gives about 2.85 s of
        /// movement and 7.15 s of orbit.
        /// </summary>
        void StartFishMove(Transform trans, float moveTime, Action cb)
        {
            float perMoveTime = GetDisPercent(1) * moveTime;
            float rotateMoveTime = GetDisPercent(2) * moveTime;

            trans.DOMove(GetFishModelCenterPos(), perMoveTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                // The orbit centre lies m_disCamera/2 further along z, so the model circles at the
                // radius that GetPerimeter measures.
                Vector3 aroundPos = trans.transform.position + new Vector3(0, 0, m_disCamera / 2);
                StartNormalRotate(trans, aroundPos, rotateMoveTime, () =>
                {
                    if (cb != null)
                        cb();
                });
            }).SetId(tweenId);
        }

        /// <summary>
        /// Used when the puzzle is complete. A plant spins once over 6 s and then opens the plant
        /// food panel. Any other creature moves to the left position over 3 s; a fresh model
        /// instance is then loaded and passed with the id to the food panel, and this panel is
        /// listed for hiding.
        /// </summary>
        void ModelEndTween()
        {
            if (IsPlant(m_handbookId))
            {
                Vector3 targetVec3 = new Vector3(0, 360f, 0);
                m_fishModelObj.transform.DOBlendableLocalRotateBy(targetVec3, 6f, RotateMode.LocalAxisAdd).SetId(tweenId).OnComplete(() =>
                {
                    FinishPutDot();
                    UIData data = new UIData();
                    data.data = new object[] { m_handbookId };
                    data.needHidePanelList = new List<PanelType>() { PanelType.HandbookPuzzlePanel };
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.HandbookFood4PlantPanel, data);
                });
            }
            else
            {
                m_fishModelObj.transform.DOMove(GetFishModelLeftPos(), 3).SetEase(Ease.Linear).OnComplete(() =>
                {
                    GenerateFishModel(m_handbookId, (fishModel) =>
                    {
                        FinishPutDot();
                        UIData data = new UIData();
                        data.data = new object[] { m_handbookId, fishModel };
                        data.needHidePanelList = new List<PanelType>() { PanelType.HandbookPuzzlePanel };
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.HandbookFoodPanel, data);
                    });
                }).SetId(tweenId);
            }
        }

        /// <summary>
        /// Overload that only instantiates the prefab, with no shader, scale or parent changes. The
        /// caller receives the new object and passes it on in the UI data. The callback is skipped
        /// when the prefab is null.
        /// </summary>
        void GenerateFishModel(int fishId, Action<GameObject> cb)
        {
            string prefabName = CreatureParse.GetModel(fishId) + "_samesize.prefab";
            string samesizeAB = CreatureParse.GetSamesizePrefabAbName(fishId);
            var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(prefabName, samesizeAB, (tempPrefab) =>
            {
                if (tempPrefab == null)
                    return;
                GameObject fishObj = GameObject.Instantiate(tempPrefab);
                if (cb != null)
                    cb(fishObj);
            });
        }

        //生成拼图背景
        void GenerateFisImg()
        {
            // Switches from the model to the puzzle. The transition effect is reused once loaded.
            // The card prefab named by the creature's Card field is loaded under "fish_obj", and
            // the frame slides in from 600 units right.
            if (m_effectObj)
            {
                m_effectObj.SetActive(true);
            }
            else
            {
                string effectName = "puzzle_change";
                GenerateEffect(effectName, GetEffAbName(effectName), obj =>
                {
                    m_effectObj = obj;
                    m_effectObj.transform.SetParent(Transform);
                });
            }
            string prefabName = GetPuzzlePrefabName();
            string abName = CreatureParse.GetPuzzleCardPrefabAB(m_handbookId);
            Debug.Log("拼图碎片预制体->>" + abName + " ** " + prefabName);
            m_puzzleFrameBg.gameObject.SetActive(true);
            m_puzzleFrameBg.DOBlendableLocalMoveBy(new Vector3(600, 0, 0), 0.5f).From();
            var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(prefabName, abName, (tempPrefab) =>
            {
                if (tempPrefab == null)
                    return;
                GameObject fishObj = GameObject.Instantiate(tempPrefab);
                OceanCreatureBean oceanCreatureBean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(m_handbookId);
                fishObj.gameObject.name = oceanCreatureBean.Model;
                m_fishPuzzleTran = fishObj.transform;
                Transform tempTra = Transform.Find("fish_obj");
                m_fishPuzzleTran.SetParent(tempTra);
                m_fishPuzzleTran.localScale = Vector3.one;
                m_fishPuzzleTran.localPosition = Vector3.zero;
                m_puzzleImage.gameObject.SetActive(true);
                // Each card child is one slot. All slots start hidden, and their indices are
                // queued; a card with 6 children yields [0,1,2,3,4,5].
                for (int i = 0; i < m_fishPuzzleTran.childCount; i++)
                {
                    m_puzzleIndexList.Add(i);
                    m_fishPuzzleTran.GetChild(i).gameObject.SetActive(false);
                }
                // The first piece is picked only after the list is filled, and the guide finger is
                // placed only after the frame exists.
                OnNextPuzzlePieces();
                OnHandleGuideEvent();
            });
        }

        /// <summary>
        /// Loads "&lt;effectName&gt;.prefab" from the given bundle. When the prefab is null the
        /// callback is skipped, the caller's effect field stays null, and the next request loads it
        /// again.
        /// </summary>
        void GenerateEffect(string effectName, string effAbName, Action<GameObject> callbackFun)
        {
            string prefabName = effectName + ".prefab";
            var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(prefabName, effAbName, (tempPrefab) =>
            {
                if (tempPrefab == null)
                    return;
                GameObject tempObj = GameObject.Instantiate(tempPrefab);
                if (callbackFun != null)
                    callbackFun(tempObj);
            });
        }

        /// <summary>
        /// In the shown code this is reached only through the W key. The empty-list branch gets its
        /// timing from the description voice instead of fixed times: the clip length is split into
        /// orbit and move-left shares before the food panel opens. The other branch picks a piece
        /// the same way as OnNextPuzzlePieces.
        /// </summary>
        void GeneratePuzzle()
        {
            if (m_puzzleIndexList.Count == 0)
            {
                PlayModuleAudio(HandbookAudioBox.PuzzleComplete, ".ogg");
                m_puzzleImage.gameObject.SetActive(false);
                m_puzzleImage.transform.SetParent(Transform);
                if (m_endEffectObj)
                {
                    m_endEffectObj.SetActive(true);
                }
                else
                {
                    string effectName = "puzzle_complete";
                    GenerateEffect(effectName, GetEffAbName(effectName), obj =>
                    {
                        m_endEffectObj = obj;
                        m_endEffectObj.transform.SetParent(Transform);
                    });
                }
                m_fishModelObj.SetActive(true);

                //动画播放
                HideAnimation();

                if (m_fishPuzzleTran != null)
                    m_fishPuzzleTran.gameObject.SetActive(false);

                RefreshDesc();

                string descVoice = CreatureParse.GetBriefDescriptionVoice(m_handbookId);
                string voiceAb = CreatureParse.GetBriefDescriptionVoiceAB(m_handbookId);
                PlaySoundCb(descVoice, voiceAb, m_audioSource, delegate (float clipLength)
                {
                    Debug.LogError("----->clip Leht:" + clipLength);
                    Transform modelTrans = m_fishModelObj.transform;
                    Vector3 aroundPos = modelTrans.transform.position + new Vector3(0, 0, m_disCamera / 2);
                    // When the clip fails to load, PlaySoundCb reports 5 seconds, so the sequence
                    // still goes on.
                    float rotateMoveTime = GetDisPercent(2) * clipLength;
                    StartNormalRotate(modelTrans, aroundPos, rotateMoveTime, () =>
                    {
                        float perMoveTime = GetDisPercent(1) * clipLength;
                        m_fishModelObj.transform.DOMove(GetFishModelLeftPos(), perMoveTime).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            GenerateFishModel(m_handbookId, (fishModel) =>
                            {
                                UIData data = new UIData();
                                data.data = new object[] { m_handbookId, fishModel };
                                data.needHidePanelList = new List<PanelType>() { PanelType.HandbookPuzzlePanel };
                                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.HandbookFoodPanel, data);
                            });
                        }).SetId(tweenId);
                    });
                });
            }
            else
            {
                // The int overload of Random.Range excludes its upper bound, so every entry can be
                // drawn. With [0,2,5] and tempIndex 1, piece 2 is chosen and [0,5] remains.
                int tempIndex = UnityEngine.Random.Range(0, m_puzzleIndexList.Count);
                m_fishPuzzleIndex = m_puzzleIndexList[tempIndex];
                m_puzzleIndexList.RemoveAt(tempIndex);
                Image tempImg = m_fishPuzzleTran.GetChild(m_fishPuzzleIndex).GetComponent<Image>();
                m_puzzleImage.sprite = tempImg.sprite;

                m_puzzleImage.transform.SetParent(m_puzzleFrameBg);
                m_puzzleImage.transform.localScale = Vector3.one;
                m_puzzleImage.rectTransform.sizeDelta = tempImg.rectTransform.sizeDelta;
                m_puzzleRect.localPosition = Vector3.zero;
            }
        }

        //拼图碎片生成规则
        void GeneratePuzzleReconstruct()
        {
            // Called after a correct drop. The placed piece was already removed from the list, so
            // an empty list here means the last slot has just been filled.
            CheckIsPuzzleComplete(OnPuzzleComplete, OnNextPuzzlePieces);
        }

        //检查拼图碎片是否完成
        void CheckIsPuzzleComplete(Action onComplete, Action onNextPuzzle)
        {
            if (m_puzzleIndexList.Count == 0)
            {
                onComplete();
            }
            else
            {
                onNextPuzzle();
            }
        }

        //拼图碎片完成后的逻辑
        void OnPuzzleComplete()
        {
            // Plays the completion sound and parks the piece. It then shows the completion effect,
            // slides the UI away and hides the card. ModelEndTween then takes the model to the
            // next panel, and the guide is closed.
            PlayModuleAudio(HandbookAudioBox.PuzzleComplete, ".ogg");
            m_puzzleImage.gameObject.SetActive(false);
            m_puzzleImage.transform.SetParent(Transform);
            if (m_endEffectObj)
            {
                m_endEffectObj.SetActive(true);
            }
            else
            {
                string effectName = "puzzle_complete";
                GenerateEffect(effectName, GetEffAbName(effectName), obj =>
                {
                    m_endEffectObj = obj;
                    m_endEffectObj.transform.SetParent(Transform);
                    m_fishModelObj.SetActive(true);
                });
            }
            HideAnimation();

            //隐藏锁定的模型
            if (m_fishPuzzleTran != null)
                m_fishPuzzleTran.gameObject.SetActive(false);

            ModelEndTween();
            OnHandleGuideEventOver();
        }

        //生成下一个拼图碎片
        void OnNextPuzzlePieces()
        {
            // Requires a non-empty list. It copies the chosen slot's sprite and size onto the
            // piece and centres the piece in the frame, so the piece matches the hole it belongs
            // in.
            int tempIndex = UnityEngine.Random.Range(0, m_puzzleIndexList.Count);
            m_fishPuzzleIndex = m_puzzleIndexList[tempIndex];
            m_puzzleIndexList.RemoveAt(tempIndex);
            Image tempImg = m_fishPuzzleTran.GetChild(m_fishPuzzleIndex).GetComponent<Image>();
            m_puzzleImage.sprite = tempImg.sprite;
            m_puzzleImage.transform.SetParent(m_puzzleFrameBg);
            m_puzzleImage.transform.localScale = Vector3.one;
            m_puzzleImage.rectTransform.sizeDelta = tempImg.rectTransform.sizeDelta;
            m_puzzleRect.localPosition = Vector3.zero;
        }

        //开始匀速自转
        void StartNormalRotate(Transform modelTrans, Vector3 aroundPos, float time, Action callback)
        {
            // The coroutine runs on the Main singleton and is stored in m_puzzFishMove so the back
            // button can stop it.
            m_puzzFishMove = StartRotate(modelTrans, aroundPos, time, callback);
            TSingletonM<Main>.GetInstance().StartCoroutine(m_puzzFishMove);
        }

        /// <summary>
        /// Each frame rotates by deltaTime*360/time degrees around world Y through aroundPos, so
        /// about 360° is covered in total; with time 8 and a 0.02 s frame that is 0.9° per step.
        /// Time is added before the loop check, so the last step can pass the full turn by up to
        /// one frame's share.
        /// </summary>
        IEnumerator StartRotate(Transform modelTrans, Vector3 aroundPos, float time, Action callback)
        {
            float t = 0;
            while (t < time)
            {
                yield return null;
                t += Time.deltaTime;
                modelTrans.transform.RotateAround(aroundPos, Vector3.up, Time.deltaTime * 360 / time);
            }
            if (callback != null)
                callback();
        }

        /// <summary>
        /// Returns TargetValue from the handbook global row 1002, or 5 seconds when that row is
        /// missing.
        /// </summary>
        float GetWaitTime()
        {
            float def = 5f;
            HandbookGlobalBean handbookGlobalBean = ExcelParser.DataMgrBase<HandbookGlobalMgr>.instance.GetDataById(1002);
            if (handbookGlobalBean != null)
            {
                def = handbookGlobalBean.TargetValue;
            }
            return def;
        }

        /// <summary>
        /// Length of the straight leg between the left and centre positions.
        /// </summary>
        float GetLinerDis()
        {
            return Vector3.Distance(GetFishModelLeftPos(), GetFishModelCenterPos());
        }

        /// <summary>
        /// Type 1 gives the straight leg's share and type 2 the orbit's share, and the two add up
        /// to 1; any other type gives 0.
        /// </summary>
        float GetDisPercent(int type)
        {
            float result = 0;
            if (type == 1)
                result = GetLinerDis() / GetTotalDistance();
            else if (type == 2)
                result = GetPerimeter() / GetTotalDistance();
            return result;
        }

        float GetTotalDistance()
        {
            float result = 0;
            result += GetPerimeter();
            result += GetLinerDis();
            return result;
        }

        /// <summary>
        /// Circumference of the orbit used by StartRotate, whose radius is m_disCamera/2.
        /// </summary>
        float GetPerimeter()
        {
            float radiu = m_disCamera / 2;
            return Mathf.PI * (radiu) * 2;
        }

        string GetPuzzlePrefabName()
        {
            // The card prefab name is the creature's Card field plus ".prefab".
            OceanCreatureBean oceanCreatureBean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(m_handbookId);
            return oceanCreatureBean.Card + ".prefab";
        }

        Vector3 GetScale(int handbookId)
        {
            // Returns a uniform 1.5 whatever handbookId is.
            return Vector3.one * 1.5f;
        }

        #endregion

        #region new爱你心口难开说

        void RefreshDesc()
        {
            // The Chinese text is filled only for Chinese and is hidden for any other language;
            // the English text is always filled.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                string chDesc = CreatureParse.GetBriefDescription(m_handbookId, true);
                m_chDescText.SetLocalizationName(chDesc);
            }
            else
            {
                m_chDescText.gameObject.SetActive(false);
            }
            string enDesc = CreatureParse.GetBriefDescription(m_handbookId, false);
            m_enDescText.SetLocalizationName(enDesc);
        }

        void ShowOrHideDesc(bool isShow)
        {
            // Both branches refresh the text and fade the description alpha from 0 to 1. With true
            // the node slides back into place from 500 below; with false it moves 500 down from
            // where it is.
            if (isShow)
            {
                string desc = CreatureParse.GetBriefDescription(m_handbookId);
                RefreshDesc();
                m_descNode.transform.DOBlendableLocalMoveBy(new Vector3(0, -500, 0), 0.5f).From();
                CanvasGroup canvasGroup = m_descNode.GetComponent<CanvasGroup>();
                DOTween.To(() => { return 0f; }, x => { canvasGroup.alpha = x; }, 1f, 0.5f);
            }
            else
            {
                string desc = CreatureParse.GetBriefDescription(m_handbookId);
                RefreshDesc();
                m_descNode.transform.DOBlendableLocalMoveBy(new Vector3(0, -500, 0), 0.5f);
                CanvasGroup canvasGroup = m_descNode.GetComponent<CanvasGroup>();
                DOTween.To(() => { return 0f; }, x => { canvasGroup.alpha = x; }, 1f, 0.5f);
            }
        }

        /// <summary>
        /// Follows the creature's Area1 to its area row and loads that area's image prefab. The
        /// prefab is placed under bgNode at the world origin with no rotation and unit scale, and
        /// its camera gets depth 1. If the load fails the callback never runs, and Show never
        /// activates the panel.
        /// </summary>
        private void LoadBgModel(int handbookId, Action callbackFun)
        {
            OceanCreatureBean m_oceanCreatureBean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(handbookId);
            OceanCreatureAreaBean m_oceanArea = ExcelParser.DataMgrBase<OceanCreatureAreaMgr>.instance.GetDataById(m_oceanCreatureBean.Area1);
            GeneratePrefab(m_oceanArea.AreaImage, m_oceanArea.AreaImageAbname, (obj) =>
            {
                obj.transform.SetParent(m_bgNode);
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

        void LoadPlayAudios()
        {
            // For Chinese, four clips are queued in this order: English name, Chinese name,
            // English description, Chinese description. Any other language queues two: name and
            // description.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                string nameVoiceEn = CreatureParse.GetNameVoice(m_handbookId, false);
                string nameVoiceCh = CreatureParse.GetNameVoice(m_handbookId, true);
                string desVoiceEn = CreatureParse.GetBriefDescriptionVoice(m_handbookId, false);
                string desVoiceCh = CreatureParse.GetBriefDescriptionVoice(m_handbookId, true);

                string nameVoiceEnAB = CreatureParse.GetNameVoiceAB(m_handbookId, false);
                string nameVoiceChAB = CreatureParse.GetNameVoiceAB(m_handbookId, true);
                string desVoiceEnAB = CreatureParse.GetBriefDescriptionVoiceAB(m_handbookId, false);
                string desVoiceChAB = CreatureParse.GetBriefDescriptionVoiceAB(m_handbookId, true);

                List<AudioPlayData> temp = new List<AudioPlayData>() {
                    new AudioPlayData(nameVoiceEn, nameVoiceEnAB),
                    new AudioPlayData(nameVoiceCh, nameVoiceChAB),
                    new AudioPlayData(desVoiceEn, desVoiceEnAB),
                    new AudioPlayData(desVoiceCh, desVoiceChAB)
                };

                // AudioMultiPlay hands back a float that becomes the total motion time. The model
                // is loaded only then, so its entrance lines up with the narration.
                Action<float> cb = (t) =>
                {
                    GenerateFishModel(m_handbookId, () =>
                    {
                        Debug.LogError("--**--:" + Time.realtimeSinceStartup + " cn:" + t);
                        ModelStartTween(t);
                    });
                };
                AudioMultiPlay.PlayMulAudio(temp, m_audioSource, cb);

            }
            else
            {
                string nameVoice = CreatureParse.GetNameVoice(m_handbookId);
                string desVoice = CreatureParse.GetBriefDescriptionVoice(m_handbookId);

                string nameVoiceAB = CreatureParse.GetNameVoiceAB(m_handbookId);
                string desVoiceAB = CreatureParse.GetBriefDescriptionVoiceAB(m_handbookId);

                List<AudioPlayData> temp = new List<AudioPlayData>() {
                    new AudioPlayData(nameVoice, nameVoiceAB),
                    new AudioPlayData(desVoice, desVoiceAB)
                };
                Action<float> cb = (t) =>
                {
                    GenerateFishModel(m_handbookId, () =>
                    {
                        Debug.LogError("--**--:" + Time.realtimeSinceStartup + " en:" + t);
                        ModelStartTween(t);
                    });
                };
                AudioMultiPlay.PlayMulAudio(temp, m_audioSource, cb);
            }
        }

        /// <summary>
        /// Plays the clip once at full volume and reports its length. When the clip is missing, the
        /// error is logged and 5 seconds is reported, so the callers' timing chains still complete.
        /// </summary>
        public void PlaySoundCb(string audioName, string abName, AudioSource audioSource, Action<float> cb)
        {
            string fileName = Common.Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
            var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<AudioClip>(fileName, abName, (clip) =>
            {
                if (clip != null)
                {
                    audioSource.clip = clip;
                    audioSource.volume = 1;
                    audioSource.loop = false;
                    audioSource.Play();
                    if (cb != null)
                        cb(clip.length);
                }
                else
                {
                    Debug.LogError("没有语音文件!" + fileName);
                    if (cb != null)
                        cb(5);
                }
            });
        }

        /// <summary>
        /// Looks the name up in m_clipDir; when it is missing, the error is logged and null is
        /// returned.
        /// </summary>
        AudioClip GetClipByName(string name)
        {
            AudioClip clip;
            if (m_clipDir.TryGetValue(name, out clip))
            {
                return clip;
            }
            Debug.LogError("音频不存在字典中" + name);
            return null;
        }

        /// <summary>
        /// Plays the name clip, then schedules the description clip after the name clip's length in
        /// milliseconds: a 2.4 s clip gives a 2400 ms timer. The timer is recorded so Hide can
        /// cancel it.
        /// </summary>
        void PlayEnterAudio()
        {
            AudioClip clip = GetClipByName(m_nameVoiceStr);
            m_audioSource.clip = clip;
            m_audioSource.Play();
            float random2 = clip.length * 1000;
            uint teach1Timer = TimerHeap.AddTimer((uint)random2, 0, () =>
            {
                m_audioSource.clip = GetClipByName(m_desVoiceStr);
                m_audioSource.Play();
            });
            m_timerList.Add(teach1Timer);
        }

        void SetBgCameraDepth(GameObject bgArea)
        {
            // The background prefab must contain a child named "Camera"; depth 1 sets its draw
            // order relative to other cameras.
            Camera camera = bgArea.transform.Find("Camera").GetComponent<Camera>();
            camera.depth = 1f;
        }

        void GeneratePrefab(string prefabName, string abName, Action<GameObject> callbackFun)
        {
            // Adds ".prefab" to the name before loading; a null prefab skips the callback.
            string fileName = prefabName + ".prefab";
            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(fileName, abName, (tempPrefab) =>
            {
                if (tempPrefab == null)
                    return;
                GameObject tempObj = GameObject.Instantiate(tempPrefab);
                if (callbackFun != null)
                    callbackFun(tempObj);
            });
        }

        /// <summary>
        /// The model camera renders into this texture and the raw image shows it at native size,
        /// which puts the 3D model into the UI. The texture is kept so Hide can destroy it.
        /// </summary>
        void SetCameraRenTexture()
        {
            RenderTexture tempRen = CreateAdaptiveRenTexture();
            m_rTexture = tempRen;
            m_modelCamera.targetTexture = tempRen;
            m_modelRawImg.texture = tempRen;
            m_modelRawImg.SetNativeSize();
        }

        /// <summary>
        /// Size comes from the canvas rect, truncated to whole pixels (1920.6 becomes 1920), with a
        /// 24-bit depth buffer.
        /// </summary>
        RenderTexture CreateAdaptiveRenTexture()
        {
            Canvas canvas = UIManager.GetInstance().Canvas;
            RectTransform rect = canvas.GetComponent<RectTransform>();
            int width = (int)rect.sizeDelta.x;
            int height = (int)rect.sizeDelta.y;
            RenderTexture result = new RenderTexture(width, height, 24);
            return result;
        }
        #endregion

        #region 按钮点击回调
        /// <summary>
        /// The first click, or any click 2.5 s after the last wobble, only wobbles the button: it
        /// turns to -90° over 1 s, to -45° after 0.8 s and back to 0° after 1.6 s. A second click
        /// inside that window stops the panel's sound and, in the ocean game, stops the orbit and
        /// leaves. Leaving goes to the learn panel when the player is in the "Learning" motion
        /// state, and to the practice main panel otherwise. FailPutDot runs on every click.
        /// </summary>
        void OnClickPuzzleBack()
        {
            PlayBtnAudio();
            if (Time.time - clickTime >= 2.5f)
            {
                clickTime = Time.time;
                var tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, -90), 1, RotateMode.Fast);
                tween.SetEase(Ease.OutBack);
                tween.SetId("btnTween");

                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, -45), 0.8f, RotateMode.Fast);
                tween.SetDelay(0.8f);
                tween.SetEase(Ease.OutQuad);
                tween.SetId("btnTween");

                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0, 0, 0), 0.8f, RotateMode.Fast);
                tween.SetDelay(1.6f);
                tween.SetEase(Ease.OutQuad);
                tween.SetId("btnTween");
            }
            else
            {
                GameState temp = TSingletonM<Main>.GetInstance().CurGameState;
                EventDispatcher.TriggerEvent<AudioSource>("SettingEvent.StopLogicSound", m_audioSource);
                if (temp == GameState.OceanGame)
                {
                    //退回海洋世界
                    if (m_puzzFishMove != null)
                        TSingletonM<Main>.GetInstance().StopCoroutine(m_puzzFishMove);
                    if (OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState == "Learning")
                    {
                        UIData dataFish = new UIData();
                        dataFish.needHidePanelList = new List<PanelType>() { PanelType.HandbookPuzzlePanel };
                        dataFish.data = new object[] { HandbookPanelBase.m_fishEn };
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanLearnPanel, dataFish);
                        // Fog, turned off in Show, is turned back on only on this route back to
                        // the learn panel.
                        RenderSettings.fog = true;
                    }
                    else
                    {
                        DOTween.Kill("btnTween");
                        UIData data = new UIData();
                        data.needHidePanelList = new List<PanelType>() { PanelType.HandbookPuzzlePanel };
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeMainPanel, data);
                    }
                }
            }
            FailPutDot();
        }
        #endregion

        #region 引导触发

        private Tweener m_guideTweener;
        /// <summary>
        /// Runs only when the guide proxy says this puzzle guide is needed. The finger prefab is
        /// loaded first and the ripple prefab inside its callback, and both are placed at the
        /// centre of the puzzle frame.
        /// </summary>
        private void OnHandleGuideEvent()
        {
            GuideContentProxy guideContentProxy = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();

            if (!guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_HANDBOOK_PUZZLE))
            {
                return;
            }
            ResourceManagerNew resMgr = ResourceManagerNew.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("GuideFinger", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidefinger", (prefab) =>
            {
                resMgr.LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("finger_ripple", AssetSuffixEnum.prefab), "maps_tropic01_effect_finger_ripple", (ripplePrefab) =>
                {
                    if (prefab == null)
                        return;
                    GameObject finger = GameObject.Instantiate(prefab);
                    finger.name = GuideEventType.GUIDE_HANDBOOK_PUZZLE.ToString();
                    finger.transform.SetParent(m_puzzleFrameBg.transform, false);
                    finger.transform.localPosition = Vector3.zero;
                    finger.SetActive(true);
                    // A Canvas of its own with override sorting lets the finger draw above the
                    // rest of the panel.
                    var tempCanvas = finger.AddComponent<Canvas>();
                    tempCanvas.overrideSorting = true;
                    tempCanvas.sortingOrder = (int)LayerType + 10; //拼图解锁界面比新手引导层级更高
                    tempCanvas.sortingLayerName = LayerType.ToString();

                    GameObject raapple = GameObject.Instantiate(ripplePrefab);
                    raapple.name = "finger_ripple";
                    raapple.transform.SetParent(m_puzzleFrameBg.transform.transform, false);
                    raapple.transform.localPosition = Vector3.zero;
                    raapple.SetActive(true);

                    //手指和背景的交互
                    m_guideTweener = m_puzzleFrameBg.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

                    // After 600 ms the finger starts moving to the world origin over 2 s,
                    // restarting each loop; the timer is recorded for Hide.
                    uint tempTimer = TimerHeap.AddTimer(600, 0, delegate ()
                    {
                        finger.transform.DOMove(Vector3.zero, 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
                    });
                    m_timerList.Add(tempTimer);
                });
            });
        }

        //引导结束后的处理
        private void OnHandleGuideEventOver()
        {
            // When the proxy's check for this guide passes, it sends the finish-step event, pauses
            // the frame pulse and hides the finger.
            GuideContentProxy guideContentProxy = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            if (guideContentProxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_HANDBOOK_PUZZLE))
            {
                //引导结论成功调用
                EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_HANDBOOK_PUZZLE);
                if (m_guideTweener != null)
                {
                    m_guideTweener.Pause();
                }
                // The finger was named after the guide type when it was created, so it can be
                // found under the frame by that name.
                Transform tempTran = m_puzzleFrameBg.Find(GuideEventType.GUIDE_HANDBOOK_PUZZLE.ToString());
                if (tempTran != null)
                {
                    tempTran.gameObject.SetActive(false);
                }
            }
        }
        #endregion
    }
}
