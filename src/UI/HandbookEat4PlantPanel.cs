/*
 * Runs a feeding exercise in which the learner drags the right food items onto a creature model,
 * and the model grows back to full size as each correct item is eaten. Show resolves the creature
 * id, loads its model into a render texture, fills five draggable food slots from GetFoodList, and
 * may start a pointing-finger guide. A correct drop is handled by OnEndDragFood, which loads the
 * food model and flies it into the creature, then OnFeedSuc, RefreshEatNum and OnFeedComplete.
 * When the last correct item has been eaten, OnClickContinue moves the practice flow to the next
 * panel. The flags isCanEat and isCanDrag let only one food travel at a time, and m_foodList sets
 * the goal for both the progress bar and the growth.
 */
using UnityEngine;
using UnityEngine.UI;
using ExcelParser;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Common;
using ResourceLoader;
using Core;
using proxy;
using DG.Tweening;
using System;

namespace UI
{
    public class HandbookEat4PlantPanel : HandbookPanelBase
    {
        /// <summary>
        /// Number of correct foods eaten so far; it rises once per completed feed and is compared
        /// with m_foodList.Count to fill the bar and to detect completion.
        /// </summary>
        private int m_eatNum = 0;
        /// <summary>
        /// isCanEat and isCanDrag are both cleared while a correct food is flying into the
        /// creature, and only RefreshEatNum sets them again; isCanDrag alone is cleared during the
        /// wrong-food shake.
        /// </summary>
        private bool isCanEat = true;
        private bool isCanDrag = true;
        private int m_moveSpeed = 3;

		private Image m_eatProgress;
        private Transform m_barTopEff;
		private Transform m_childFood;
        private GameObject m_mainView;
		private GameObject m_fishModelObj;
		private GameObject m_loadFishModelObj;
        private GameObject m_foodModleEff;
        private Transform m_foodDestoryEffTrans;
		/// <summary>
		/// Ids of the correct foods only, filled by GetFoodList and cleared in Show; its count is
		/// the target for the progress bar, the scale steps and completion.
		/// </summary>
		private List<int> m_foodList = new List<int>();
		/// <summary>
		/// Ids in slot order, five entries shuffled together from foods and non-foods; index i
		/// matches the food_i slot in m_eatObjList.
		/// </summary>
		private List<int> m_handbookFoodList = new List<int>();
		private List<Transform> m_eatObjList = new List<Transform>();
        /// <summary>
        /// Local position each slot goes back to after a rejected drop; it is refreshed at every
        /// drag start.
        /// </summary>
        private List<Vector2> m_originalPointList = new List<Vector2>();
        private List<RectTransform> m_eatRectObjList = new List<RectTransform>();
        /// <summary>
        /// Offset from the pointer to the dragged item in canvas-local space, stored at drag start
        /// so the item does not jump under the finger.
        /// </summary>
        private Vector3 m_directVec3;
        private RectTransform m_bottomBgTrans;

        private Canvas m_uiCanvas;
		private RectTransform m_layoutRectTransform;
        private Transform m_fishNameNodeTrans;
        private Transform m_fishEnNameNode;
        private Transform m_fishChNameNode;
        private Text m_fishEnNameText;
        private Text m_fishChNameText;
        private Transform m_sliderTrans;
        private Transform m_bottomTrans;
        /// <summary>
        /// DOTween id that the guide flow kills once a correct food has been dropped.
        /// </summary>
        private const string tweenId = "SetStartPosAndQuaID";
        /// <summary>
        /// Finger id of the touch that began the current drag; OnEndDragFood ignores a release that
        /// comes from any other finger.
        /// </summary>
        private int m_fingerId = -1;

        private AudioSource m_audioSource;
        private RawImage m_modelRawImg;
        private Transform m_backBtnTrans;
        private Button m_backBtn;
        /// <summary>
        /// Time of the last click that played the back-button wiggle; a second click within 2.5
        /// seconds of it leaves the panel.
        /// </summary>
        private float clickTime = 0;
        private Vector3 m_originalScale;
        /// <summary>
        /// Fraction of its original scale that the creature model shrinks to on show; each correct
        /// food restores an equal share of what remains.
        /// </summary>
        private float m_startScale = 0.5f;
        private RenderTexture m_rTexture;
        /// <summary>
        /// TimerHeap ids from Move2TranckPos, kept so DeleteTimer can cancel pending fly-ins when
        /// the panel is destroyed.
        /// </summary>
        private List<uint> m_timerList = new List<uint>();
        private GameObject m_guideFinger;                           //指向食物的手指
        private GameObject m_fingerRipple;                          //当前正在指向的食物光圈
        private Tweener m_guideTweener;                             //移动食物的Tween
        private Tweener m_guideScaleTweener;                        //指向食物做缩放的Tween
        /// <summary>
        /// Index into the list of correct slots that the guide finger currently points at.
        /// </summary>
        private int m_guideNum = 0;                                 //当前食物的个数

        public HandbookEat4PlantPanel()
        {
            // Fixes the panel's layer, show type and prefab location; HideNeedDestory is set so
            // that hiding the panel also destroys it, and with it the render texture and timers.
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_handbookeat4plantpanel";
            AssetName = "HandbookEat4PlantPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);

            // Marks the panel as the eat panel for the base class before any node lookups.
            m_curPanelType = HandbookPanelType.EatPanel;
            m_audioSource = Transform.GetComponent<AudioSource>();

            #region 左上角文字
            m_fishNameNodeTrans = Transform.Find("fishNameNode");
            m_fishEnNameNode = m_fishNameNodeTrans.Find("enName");
            m_fishChNameNode = m_fishNameNodeTrans.Find("chName");
            #endregion

            #region 食物
            m_uiCanvas = TSingletonM<UIManager>.GetInstance().Canvas;
            m_childFood = Transform.Find("foodview");
            m_foodDestoryEffTrans = m_childFood.transform.Find("feeding");
            m_sliderTrans = m_childFood.Find("Slider");
			m_bottomTrans = m_childFood.Find("bottom");
			m_eatProgress = m_childFood.Find("Slider/Image").GetComponent<Image>();
            m_barTopEff = m_eatProgress.transform.Find("barEff");
			m_bottomBgTrans = m_childFood.Find("bottom/bottomBg") as RectTransform;
			m_layoutRectTransform = m_childFood.Find("bottom/LayoutGroup") as RectTransform;
            m_backBtnTrans = Transform.Find("back_btn");
            m_backBtn = m_backBtnTrans.GetComponent<Button>();
            m_backBtn.onClick.AddListener(OnClickPuzzleBack);
			// The prefab holds exactly five slots, food_0 to food_4, which matches the five ids
			// that GetFoodList returns.
			for (int i = 0; i < 5; i++)
			{
				// The loop variable is copied so each closure keeps its own slot index and does
				// not see the last value of i.
				int tempIndex = i;
				Transform tempTrans = m_childFood.Find("bottom/LayoutGroup/food_" + i);
				GameObject tempObj = tempTrans.gameObject;
				// Slots start hidden; ShowFoodList activates only as many as m_handbookFoodList
				// holds.
				tempObj.SetActive(false);
				m_eatObjList.Add(tempTrans);
                m_originalPointList.Add(tempTrans.localPosition);
                m_eatRectObjList.Add(tempTrans.GetComponent<RectTransform>());
				EventTriggerListener.Get(tempObj).onDrag = delegate(PointerEventData eventData)
				{
					OnDragFood(eventData, tempIndex);
				};
				EventTriggerListener.Get(tempObj).onEndDrag = delegate(PointerEventData eventData)
				{
					OnEndDragFood(eventData, tempIndex);
				};
				EventTriggerListener.Get(tempObj).onBeginDrag = delegate(PointerEventData eventData)
				{
					OnBeginDragFood(eventData, tempIndex);
				};
                EventTriggerListener.Get(tempObj).onDown = delegate (PointerEventData eventData)
                {
                    OnClickDownFood(eventData, tempIndex);
                };
			}
			#endregion
		}

        private void OnClickPuzzleBack()
        {
            PlayBtnAudio();
            // First tap (or any tap 2.5 s after the last wiggle) only plays a wiggle; a tap inside
            // that window exits. Example: a tap at t=10 wiggles, a tap at t=11.5 leaves, and a tap
            // at t=13 would wiggle again.
            if(Time.time - clickTime >= 2.5f)
            {
                clickTime = Time.time;
                // Three rotations chained by delay (0 s, 0.8 s, 1.6 s) swing the button to -90°,
                // back to -45° and then to rest, all under one id so a single Kill stops the whole
                // sequence.
                var tween = m_backBtnTrans.DOLocalRotate(new Vector3(0,0,-90),1);
                tween.SetEase(Ease.OutBack);
                tween.SetId("btnTween");
                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0,0,-45),0.8f);
                tween.SetDelay(0.8f);
                tween.SetEase(Ease.OutQuad);
                tween.SetId("btnTween");
                tween = m_backBtnTrans.DOLocalRotate(new Vector3(0,0,0),0.8f);
                tween.SetDelay(1.6f);
                tween.SetEase(Ease.OutQuad);
                tween.SetId("btnTween");

            }
            else
            {
                // Stops any running wiggle before the panel is swapped for the practice main
                // panel, and FailPutDot records the exit.
                DOTween.Kill("btnTween");
                var data = new UIData();
                data.needHidePanelList = new List<PanelType> { PanelType.HandbookEat4PlantPanel };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.PracticeMainPanel, data);
                FailPutDot();
            }
        }

		protected override void InitModelCameraData()
		{
			base.InitModelCameraData();
			// The model camera is found on this panel, after the base setup, so that
			// SetCameraRenTexture can later point it at the render texture.
			m_modelCamera = Transform.Find("ModelCam").GetComponent<Camera>();
		}

		public override void EnterAnimation(Action onComplete)
		{
			base.EnterAnimation(onComplete);
			// From() starts each block offset (name 300 up, food tray 700 down, slider 200 right)
			// and animates it back to its laid-out position; HideAnimation moves them back out by
			// the same amounts.
			m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 300, 0), 0.5f).From();
			m_bottomTrans.DOBlendableLocalMoveBy(new Vector3(0, -700, 0), 0.5f).From();
			m_sliderTrans.DOBlendableLocalMoveBy(new Vector3(200, 0, 0), 0.5f).From();
		}

		private void HideAnimation()
		{
			m_fishNameNodeTrans.DOBlendableLocalMoveBy(new Vector3(0, 300, 0), 0.5f);
			m_bottomTrans.DOBlendableLocalMoveBy(new Vector3(0, -700, 0), 0.5f);
			m_sliderTrans.DOBlendableLocalMoveBy(new Vector3(200, 0, 0), 0.5f);
		}

        private void SetFishName()
        {
            // Only CN and EN switch the name nodes; for any other language both nodes keep their
            // prefab state and no text is set.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                m_fishChNameNode.gameObject.SetActive(true);
                m_fishEnNameNode.gameObject.SetActive(false);

                var chDataItem = DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(m_handbookId);
                var enDataItem = DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(m_handbookId);
                m_fishChNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(m_handbookId);
            }
            else if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                m_fishChNameNode.gameObject.SetActive(false);
                m_fishEnNameNode.gameObject.SetActive(true);

                var enDataItem = DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(m_handbookId);
                m_fishEnNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(m_handbookId);
            }
        }

        public override void OnUpdate(float deltaTime)
        {
           
        }

		public override void Show(UIData data, Action showCallback)
		{
            // Resets the state of the previous creature before loading; m_foodList must be empty
            // because GetFoodList appends to it.
            m_foodList.Clear();
			if (m_eatProgress)
			{
				m_eatProgress.fillAmount = 0;
                m_barTopEff.gameObject.SetActive(false);
            }
			m_eatNum = 0;
           
			// The creature id is expected as the first element of data.data.
			m_handbookId = (int)data.data[0];
			string tempModelAbName = CreatureParse.GetSamesizePrefabAbName(m_handbookId);
			string tempModelName = Utils.GetAssetName(CreatureParse.GetModel(m_handbookId) + "_samesize", AssetSuffixEnum.prefab);
			var resourceLoader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
			// Everything that needs the model runs inside the async load callback, so the panel is
			// only made visible later by the background-load callback.
			resourceLoader.LoadAssetAsync<GameObject>(tempModelName, tempModelAbName, delegate(GameObject tempPrefab)
			{
				m_fishModelObj = GameObject.Instantiate(tempPrefab);
				InitShowModelScaleAndAngle(m_fishModelObj, m_handbookId);
				ChangeMatShader(m_handbookId, m_fishModelObj);
				m_fishModelObj.SetActive(true);
                SetCameraRenTexture();
                SetFishName();
                // The panel is activated and showCallback is invoked only after the background
                // area prefab loads; if that prefab is missing, GeneratePrefab skips the callback.
                LoadBgModel(m_handbookId, delegate() {
                    this.EnterAnimation(null);
                    this.GameObject.SetActive(true);
                    if (showCallback != null)
                    {
                        showCallback();
                    }
                });

                m_handbookFoodList = GetFoodList(m_handbookId);
				m_childFood.gameObject.SetActive(true);
				// m_fishModelObj is replaced by its centering parent, so the stored original scale
				// and all later scale tweens apply to that wrapper.
				m_fishModelObj = InitTrackModelPos(m_fishModelObj);
                m_originalScale = m_fishModelObj.transform.localScale;
                // Shrinks the creature to m_startScale (half size) over 2 seconds; OnFeedSuc grows
                // it back in steps.
                m_fishModelObj.transform.DOScale(m_fishModelObj.transform.localScale * m_startScale, 2);
                ShowFoodList();

                StartPutDot();
            });

            // Runs at once, independent of the model load.
            SetBottomBg();
        }

        //根据地区显示海底背景
        private void SetBottomBg()
        {
            // Only map 10003 swaps the tray background sprite; other maps keep the prefab's image.
            if(OceanWorldManager.GetInstance().MapId == 10003)
            {
                string bgName = Utils.GetAssetName("common_sea_bg2", AssetSuffixEnum.png);
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(bgName, AssetBundlePath.maps_tropic01_icon_handbookicon.ToString(), delegate (Sprite s)
                {
                    m_bottomBgTrans.GetComponent<Image>().sprite = s;
                });
            }
        }

        private void DeleteTimer()
        {
            // Zero ids are skipped; every other id in the list is passed to TimerHeap.DelTimer.
            foreach (var timer in m_timerList)
            {
                if (timer != 0)
                    TimerHeap.DelTimer(timer);
            }

            // Kill(false) stops the guide tweens without jumping them to their end values.
            if (m_guideTweener != null)
                m_guideTweener.Kill(false);

            if (m_guideScaleTweener != null)
                m_guideScaleTweener.Kill(false);
        }

        public override void Destroy()
        {
            // The render texture was created with new in SetCameraRenTexture, so it is released
            // here rather than left to the scene.
            if (m_rTexture != null)
            {
                GameObject.Destroy(m_rTexture);
            }

            // Timers are cancelled before base.Destroy so a pending fly-in does not fire against
            // destroyed objects.
            DeleteTimer();
            StopNameAudio();
            base.Destroy();
        }

        private GameObject InitTrackModelPos(GameObject go)
        {
            // Wraps the model in a centering parent from the base class, moves that parent to the
            // model center point, and places it under ModelCam/fishModel so the model camera
            // frames it.
            GameObject parentObj = SetCenterParent(go);
            parentObj.transform.position = GetFishModelCenterPos();
            Transform tempTrans = Transform.Find("ModelCam/fishModel");
            parentObj.transform.SetParent(tempTrans);
            return parentObj;
        }

		private void ShowFoodList()
		{
            // Plays the feeding instruction voice, then fills one slot per id in
            // m_handbookFoodList, in order.
            string voiceName = CreatureParse.GetFeedTeachVoice(m_handbookId);
            string abName = CreatureParse.GetFeedTeachVoiceAB(m_handbookId);
            PlaySound(voiceName, abName, m_audioSource, AssetSuffixEnum.ogg);
            for (int i = 0; i < m_handbookFoodList.Count; i++)
			{
				int tempCreatureId = m_handbookFoodList[i];
				Text tempText = m_eatObjList[i].Find("Text").GetComponent<Text>();
				tempText.text = CreatureParse.GetName(tempCreatureId);
                ChangeTextFontSize(tempText);

				Image tempFoodImg = m_eatObjList[i].Find("foodImg").GetComponent<Image>();
				m_eatObjList[i].gameObject.SetActive(true);
				System.Collections.Generic.List<object> TransList = new List<object>();
                TransList.Add(tempFoodImg.transform);
				string name = Utils.GetAssetName(CreatureParse.GetCard(tempCreatureId), AssetSuffixEnum.png);
				string tempAbName = CreatureParse.GetCreatureSpriteAB(tempCreatureId);
                // Called once a sprite is found: AspectRatioFitter in FitInParent mode keeps the
                // card's ratio inside the slot, e.g. a 200x100 sprite gives ratio 2.
                System.Action<Sprite> tempAction = delegate (Sprite s)
                {
                    var aspect = tempFoodImg.gameObject.AddComponent<AspectRatioFitter>();
                    aspect.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
                    aspect.aspectRatio = s.rect.width / s.rect.height;
                    tempFoodImg.sprite = s;
                    tempFoodImg.SetNativeSize();
                    tempFoodImg.transform.localScale = Vector3.one;
                };
                var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
                resMgr.LoadAssetAsync<Sprite>(name, tempAbName, delegate (Sprite s)
                {
                    if(s == null)
                    {
                        // When the creature's card sprite is missing, a generic sprite from the
                        // same bundle is loaded instead.
                        resMgr.LoadAssetAsync<Sprite>("tongyon.png", tempAbName, tempAction);
                    }
                    else
                    {
                        tempAction(s);
                    }
                });
            }

            // The guide starts after the slots are filled because it looks up slot transforms
            // through GetCurRightAnswerTrans.
            OnHandleGuideEvent();
		}

        private void ChangeTextFontSize(Text text)
        {
            // Pad platforms use 28 and others 34; CN and EN get the same size and bold style, and
            // other languages leave the text unchanged.
            int fontSize = Utils.IsPadPlatform() ? 28 : 34;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                text.fontSize = fontSize;
                text.fontStyle = FontStyle.Bold;
            }
            else if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                text.fontSize = fontSize;
                text.fontStyle = FontStyle.Bold;
            }
        }

        private void SetCameraRenTexture()
        {
            // Points the model camera at a new render texture and shows it through the RawImage,
            // sized to the texture by SetNativeSize.
            m_rTexture = CreateAdaptiveRenTexture();
            m_modelCamera.targetTexture = m_rTexture;
            m_modelRawImg = Transform.Find("modelRawImg").GetComponent<RawImage>();
            m_modelRawImg.texture = m_rTexture;
            m_modelRawImg.SetNativeSize();
        }

        private RenderTexture CreateAdaptiveRenTexture()
        {
            Canvas uiCanvas = TSingletonM<UIManager>.GetInstance().Canvas;
            RectTransform canvasRect = uiCanvas.GetComponent<RectTransform>();
            // The texture matches the UI canvas size in canvas units, with the float size
            // truncated to int; e.g. a 1920x1080 canvas gives a 1920x1080 texture with a 24-bit
            // depth buffer.
            int tempWidth = (int)canvasRect.sizeDelta.x;
            int tempHeight = (int)canvasRect.sizeDelta.y;
            RenderTexture tempRenTexture = new RenderTexture(tempWidth, tempHeight, 24);
            return tempRenTexture;
        }

        private void RefreshEatNum()
        {
            // When the eaten food model is still present, the feeding effect is placed over its
            // centerpoint by converting the model camera's screen position into a canvas world
            // position.
            if (m_loadFishModelObj)
            {
                // The effect is switched off before it is moved and switched on again, so it plays
                // again at the new spot.
                m_foodDestoryEffTrans.gameObject.SetActive(false);
                var tempPos = m_loadFishModelObj.transform.Find("centerpoint").position;
                Vector2 screenPos = GetModelCameraScreePos(tempPos);
                Vector3 worldPos = new Vector3();
                RectTransformUtility.ScreenPointToWorldPointInRectangle(m_uiCanvas.transform as RectTransform, screenPos, m_uiCanvas.worldCamera, out worldPos);

                m_foodDestoryEffTrans.transform.position = worldPos;
                m_foodDestoryEffTrans.gameObject.SetActive(true);
                GameObject.Destroy(m_loadFishModelObj);
                PlayModuleAudio(HandbookAudioBox.FishEat, ".ogg");
            }
            // Re-enables dragging and counts the feed; this must run before OnFeedSuc reads
            // m_eatNum for the new scale.
            m_loadFishModelObj = null;
            isCanEat = true;
            isCanDrag = true;
			m_eatNum++;
			if (m_eatProgress)
			{
				// Target fill is eaten / total; with 3 correct foods, the second feed tweens from
				// 0.333 to 0.667 over 0.75 s.
				var endValue = (m_eatNum / (float)m_foodList.Count);
                var tempRect = m_eatProgress.rectTransform.rect;
                float imgWidth = tempRect.width;
                float startValue = m_eatProgress.fillAmount;
                DOTween.To(() => startValue, (float value) =>
                {
                    m_eatProgress.fillAmount = value;
                    // Keeps the glow at the fill edge: x = (value - 0.5) * width, so 0 maps to the
                    // left edge and 1 to the right edge of the bar.
                    m_barTopEff.localPosition = new Vector3((value - 0.5f)*imgWidth,0,0);
                    // A full bar slides the name, tray and slider off screen.
                    if (value == 1)
                    {
                        HideAnimation();
                    }
                    // The edge glow is hidden at exactly empty or full, and shown in between.
                    if (value == 0f || value == 1f)
                    {
                        m_barTopEff.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_barTopEff.gameObject.SetActive(true);
                    }
                }, endValue, 0.75f);
            }
		}

		private void OnBeginDragFood(PointerEventData eventData, int index)
		{
			// Multi-touch drags and drags while a food is flying or a wrong one is shaking are
			// ignored.
			if (Input.touches.Length > 1)
				return;
			if (!isCanDrag)
				return;
			if (!isCanEat)
				return;
            if (Input.touches.Length > 0)
            {
                m_fingerId = Input.touches[0].fingerId;
            }

            // The slot's second child is hidden during the drag and shown again when the item goes
            // back to its slot.
            m_eatObjList[index].GetChild(1).gameObject.SetActive(false);
            // The position at drag start becomes the return point for a rejected drop.
            m_originalPointList[index] = m_eatObjList[index].localPosition;
            PlayModuleAudio(HandbookAudioBox.PutFoodDrag, ".ogg");
            PlayNameAudio(m_handbookFoodList[index], m_audioSource);
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiCanvas.transform as RectTransform, eventData.position, m_uiCanvas.worldCamera, out Vector2 localPoint))
            {
                // Example: pointer at (100,50) and item at (80,40) give an offset of (20,10);
                // OnDragFood then keeps the item 20,10 below and left of the pointer.
                m_directVec3 = (Vector3)localPoint - m_eatRectObjList[index].localPosition;
            }
        }
        
    

		private void OnDragFood(PointerEventData eventData, int index)
		{
			if (Input.touches.Length > 1)
				return;
			if (!isCanDrag)
				return;
			if (!isCanEat)
				return;
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiCanvas.transform as RectTransform, eventData.position, m_uiCanvas.worldCamera, out Vector2 localPoint))
			{
                m_eatRectObjList[index].localPosition = (Vector3)localPoint - m_directVec3;
			}
		}

        private void OnEndDragFood(PointerEventData eventData, int index)
        {
            #region 判断当前触摸点是否放开
            // If a touch that has ended or been cancelled belongs to a finger other than the one
            // that started the drag, this release is ignored; with no ended touch (mouse input),
            // the check passes.
            var touches = Input.touches;

            foreach (var touch in touches)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    if (m_fingerId != touch.fingerId)
                    {
                        return;
                    }
                    break;
                }
            }
            #endregion

            if (!isCanDrag)
				return;
			if (!isCanEat)
				return;
			// Marks the food row's layout group for a rebuild.
			LayoutRebuilder.MarkLayoutForRebuild(m_layoutRectTransform);
			var eatTrans = m_eatObjList[index];
			// Converts the drop point into canvas-local space, whose origin is the canvas center.
			bool isInCanvas = RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiCanvas.transform as RectTransform, eventData.position, m_uiCanvas.worldCamera, out Vector2 localPoint);
			var uiCanvas = (m_uiCanvas.transform as RectTransform).rect;
			//判断是否拖到下面大海里
            var uiCanvasHeight = uiCanvas.height;
            // The tray's upper edge is computed from the canvas bottom; e.g. a canvas 1080 high
            // with a 300-high tray gives -540 + 300 = -240, so a drop at y = -300 lands in the
            // tray.
            var curHigh = uiCanvasHeight / 2;
            var bottomBgRect = m_bottomBgTrans.rect;
            var bottomPoint = -curHigh + bottomBgRect.height;
            // A drop inside the tray puts the item straight back at its slot, with no sound and no
            // penalty.
            if (isInCanvas && localPoint.y < bottomPoint)
            {
                eatTrans.GetChild(1).gameObject.SetActive(true);
                eatTrans.localPosition = m_originalPointList[index];
                return;
            }

			// Wrong food: drags are blocked while it shakes for 0.3 s and glides back over 0.5 s,
			// then the layout is rebuilt and dragging is allowed again.
			if (!m_foodList.Contains(m_handbookFoodList[index]))
			{
				PlayModuleAudio(HandbookAudioBox.PutFoodWrong, ".ogg");
				isCanDrag = false;
				eatTrans.DOShakeRotation(0.3f, 90f).
					SetEase(Ease.Linear).OnComplete(delegate ()
					{
						eatTrans.GetChild(1).gameObject.SetActive(true);
						eatTrans.DOLocalMove(m_originalPointList[index], 0.5f).OnComplete(delegate ()
						{
							isCanDrag = true;
							LayoutRebuilder.ForceRebuildLayoutImmediate(m_layoutRectTransform);
						});                
					});
			}
			else
			{
				// Correct food: the slot is hidden and both flags are cleared until RefreshEatNum
				// runs at the end of the fly-in.
				eatTrans.gameObject.SetActive(false);
				isCanEat = false;
				isCanDrag = false;
                PlayModuleAudio(HandbookAudioBox.PutFoodSuc, ".ogg");
                var modelPos = GetModelCameraWorldPos(eventData.position);
				// The food model is placed at the drop point, one unit lower in z than the
				// creature.
				modelPos.z = m_fishModelObj.transform.position.z - 1;
                string tempModelAbName = CreatureParse.GetSamesizePrefabAbName(m_handbookFoodList[index]);
                string tempModelName = CreatureParse.GetModel(m_handbookFoodList[index]) + "_samesize.prefab";
                // Spawns the food model, sends it toward the creature and plays a drop effect at
                // the pointer; the effect object is created once and afterwards reused by moving
                // and re-activating it.
                Action<GameObject> tempAction = delegate (GameObject tempPrefab) {
                    Vector3 tempPos;
                    m_loadFishModelObj = GameObject.Instantiate(tempPrefab);
                    ChangeMatShader(m_handbookFoodList[index], m_loadFishModelObj);
                    InitDragFoodModelScaleAngle(m_loadFishModelObj, m_handbookFoodList[index]);
                    m_loadFishModelObj.transform.position = modelPos;
                    m_loadFishModelObj.transform.SetParent(Transform);

                    // When the fly-in finishes, Move2TranckPos destroys the food model and
                    // OnFeedSuc grows the creature and updates the bar.
                    Move2TranckPos(m_handbookFoodList[index], m_loadFishModelObj, m_fishModelObj.transform.position, delegate ()
                    {
                        Debug.Log("捕食植物完成");
                        OnFeedSuc();
                    });

                    RectTransformUtility.ScreenPointToWorldPointInRectangle(m_uiCanvas.transform as RectTransform, eventData.position, m_uiCanvas.worldCamera, out tempPos);
                    if (m_foodModleEff != null)
                    {
                        m_foodModleEff.transform.position = tempPos;
                        m_foodModleEff.SetActive(false);
                        m_foodModleEff.SetActive(true);

                    }
                    else
                    {
                        GenerateEffect("ui_play", GetEffAbName("ui_play"), delegate (GameObject effObj)
                        {
                            m_foodModleEff = effObj;
                            m_foodModleEff.transform.position = tempPos;
                        });
                    }

                    //结束指示引导
                    DOTween.Kill(tweenId);
                    // Advances the pointing guide to the next correct slot, or ends it.
                    OnHandleGuideEventOver();
                };
                var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
                resMgr.LoadAssetAsync<GameObject>(tempModelName, tempModelAbName, delegate (GameObject tempPrefab)
                {
                    // If the food has no model prefab, the creature's own model is loaded in its
                    // place so the feed can still finish.
                    if (tempPrefab == null)
                    {
                        string fallbackModelAbName = CreatureParse.GetSamesizePrefabAbName(m_handbookId);
                        string fallbackModelName = CreatureParse.GetModel(m_handbookId) + "_samesize.prefab";
                        resMgr.LoadAssetAsync<GameObject>(fallbackModelName, fallbackModelAbName, tempAction);
                    }
                    else
                    {
                        tempAction(tempPrefab);
                    }
                });
            }
        }

		private void OnFeedSuc()
		{
			// Each correct food restores an equal share of the shrink; with 3 foods each share is
			// (1 - 0.5) / 3 ≈ 0.167, so after the first feed the scale is 0.667 of the original
			// and after the third it is 1.0.
			var scale = (1 - m_startScale) / m_foodList.Count;//获取每个吃食物的比例
            // RefreshEatNum must run first because tmpScale uses the incremented m_eatNum.
            RefreshEatNum();
            var tmpScale = m_startScale + m_eatNum * scale;
            var scaleVec = m_originalScale * tmpScale;
            m_fishModelObj.transform.DOScale(scaleVec, 3f).OnComplete(delegate ()
                {
                    OnFeedComplete();
                });
		}

		private void OnFeedComplete()
		{
			// Only when every correct food has been eaten is the finish recorded and the flow
			// moved on, after the 3 s grow tween ends.
			if (m_eatNum >= m_foodList.Count)
			{
                FinishPutDot();
                OnClickContinue();
            }
		}
        
		/// <summary>
		/// 下一步
		/// </summary>
		private void OnClickContinue()
		{
			// The reward is based on real time elapsed since StudyTime.
			var proxyHb = TSingleton<ProxyManager>.GetInstance().GetProxyByType<HandbookProxy>();
			var proxyRole = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
			PracticeMainProxy practiceMainProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
			practiceMainProxy.FinishPracticGetAward(Time.realtimeSinceStartup - StudyTime, 0, 0); 
			// Auto-practice in progress: the study is recorded and, depending on the current step,
			// the next creature or the naming exercise is queued after the reward effect.
			if (!practiceMainProxy.IsFinishState(practiceMainProxy.GetCurPracticeState()) && practiceMainProxy.GetAutoLearn())//正在进行练习并且为自动练习
			{
				practiceMainProxy.SavePracticeState();
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>().AddStudyHandbookCount();
				proxyRole.AddLearnCreatureCount(m_handbookId);
				var practiceBean = DataMgrBase<TopicMgr>.instance.GetDataById(practiceMainProxy.CurID);
                var data = new UIData();
                // Both this panel and the interactive panel are hidden when the next panel opens.
                data.needHidePanelList.Add(PanelType.HandbookEat4PlantPanel);
                data.needHidePanelList.Add(PanelType.HandbookInteractivePanel);
                // Steps 1 and 2 pass the topic's next creature (Creature2 or Creature3) to the
                // puzzle panel opened after the reward effect.
                if (practiceMainProxy.GetCurPracticeState() == PracticeStep.Handbook_1)
                {
                    data.data = new object[] { practiceBean.Creature2 };
                }
                else if (practiceMainProxy.GetCurPracticeState() == PracticeStep.Handbook_2)
                {
                    data.data = new object[] { practiceBean.Creature3 };
                }
                else if(practiceMainProxy.GetCurPracticeState() == PracticeStep.Handbook_3)
				{
                    // Step 3 advances the state only once the reward effect ends and opens the
                    // balloon panel with the naming exercise, then returns early so the study
                    // request below is not sent a second time.
                    Action tmpAction = delegate () {
                        practiceMainProxy.ChangePracticeState();
                        data.data = new object[] { practiceBean.NamePractice };
                        EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.BalloonPanel, data);
                    };
                    practiceMainProxy.AutoRewardEffectJumpNext(tmpAction, true, 1, 3);
                    proxyHb.StudyHandbookRequest(m_handbookId);
                    return;
                }
                practiceMainProxy.ChangePracticeState();

                Action callback = delegate() {
                    EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.HandbookPuzzlePanel, data);
                };
                practiceMainProxy.AutoRewardEffectJumpNext(callback, false, 1, 3);
            }
			else
			{
                // Outside auto-practice, a successful SavePracticeState leads to the result panel;
                // otherwise the creature counts as revised and the flow returns to the practice
                // main panel.
                if (practiceMainProxy.SavePracticeState())
                {
                    Action callback = delegate() {
                        UIData uIData = new UIData();
                        uIData.needHidePanelList.Add(PanelType.HandbookEat4PlantPanel);
                        uIData.needHidePanelList.Add(PanelType.HandbookInteractivePanel);
                        EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.PracticeResultPanel, uIData);
                    };

                    practiceMainProxy.AutoRewardEffectJumpNext(callback, false, 1, 3);
                }
				else
				{
                    proxyRole.AddReviseCreatureCount(m_handbookId);
                    Action callback = delegate() {
                        UIData uIData = new UIData();
                        uIData.needHidePanelList.Add(PanelType.HandbookEat4PlantPanel);
                        uIData.needHidePanelList.Add(PanelType.HandbookInteractivePanel);
                        EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.PracticeMainPanel, uIData);
                    };

                    practiceMainProxy.AutoRewardEffectJumpNext(callback, false, 1, 3);
				}
			}
			// The study request for this creature is sent on every path except the early return
			// above, which sends its own.
			proxyHb.StudyHandbookRequest(m_handbookId);
			Debug.Log("EatEnd:学习图鉴完成");
		}

		private void InitModel(GameObject go, int creatureId)
		{
			// Plants are scaled and reset to zero rotation, plankton scale each particle system's
			// transform, and all other creatures are scaled and turned 90° about y.
			if (IsPlant(creatureId))
			{
				go.transform.localScale = GetScale(creatureId);
				go.transform.eulerAngles = Vector3.zero;
			}
			else if (IsPlankton(creatureId))
			{
				var tempPartList = go.transform.GetComponentsInChildren<ParticleSystem>();
				foreach (var tempPart in tempPartList)
				{
                    tempPart.transform.localScale = GetScale(creatureId);
                }
			}
			else
			{
				go.transform.localScale = GetScale(creatureId);
				go.transform.eulerAngles = new Vector3(0, 90, 0);
			}
		}

        private void OnClickDownFood(PointerEventData eventData, int index)
        {
            // The food's name is spoken on every press, even when dragging is blocked.
            PlayNameAudio(m_handbookFoodList[index], m_audioSource);
        }

		private void GenerateEffect(string effectName, string effAbName, Action<GameObject> callbackFun)
		{
			string tempName = effectName + ".prefab";
			var resourceLoader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resourceLoader.LoadAssetAsync<GameObject>(tempName, effAbName, delegate (GameObject tempPrefab)
            {
                // A missing prefab ends here without calling the callback.
                if (tempPrefab == null)
                {
                    return;
                }
                GameObject openEffect = GameObject.Instantiate(tempPrefab);
                if (callbackFun != null)
                {
                    callbackFun(openEffect);
                }
            });
        }

		private Vector3 GetFishCenterPoint(GameObject fishModel)
		{
			// Expects the model to have a child named "centerpoint".
			var centerPosTrans = fishModel.transform.Find("centerpoint");
			return centerPosTrans.position;
		}

		private Vector3 GetScale(int handbookId)
		{
			// Worked values: plants 0.25, plankton 0.05 * 0.05 = 0.0025, everything else 0.6 *
			// 0.25 = 0.15 on each axis.
			if (IsPlant(handbookId))
			{
				return Vector3.one * 0.25f;
			}
			else if (IsPlankton(handbookId))
			{
				return Vector3.one * 0.05f * 0.05f;
			}
			return Vector3.one * 0.6f * 0.25f;
		}

		private List<int> GetFoodList(int handbookId)
		{
			List<int> foodList = new List<int>();
			OceanCreatureBean foodCreatureBean = DataMgrBase<OceanCreatureMgr>.instance.GetDataById(handbookId);
			// Up to three correct foods are read, stopping at the first 0 id; they are also
			// appended to m_foodList.
			int[] tempFoodIdArray = new int[] { foodCreatureBean.Food1, foodCreatureBean.Food2, foodCreatureBean.Food3 };
			int[] tempNonFoodIdArray = new int[] { foodCreatureBean.NotFood1, foodCreatureBean.NotFood2, foodCreatureBean.NotFood3, foodCreatureBean.NotFood4 };

			for (int i = 0; i < tempFoodIdArray.Length; i++)
			{
				var foodCreatureId = tempFoodIdArray[i];
				if (foodCreatureId == 0)
					break;
				else
				{
                    m_foodList.Add(foodCreatureId);
					foodList.Add(foodCreatureId);
				}
			}
			// Non-food ids pad the list to five, one per slot; e.g. two foods take NotFood1 to
			// NotFood3.
			int tempcount = (5 - foodList.Count);
			for (int i = 0; i < tempcount; i++)
			{
				foodList.Add(tempNonFoodIdArray[i]);
			}
			int randomIndex = 0;
			int tempId = 0;
			System.Random random = new System.Random();
			// Shuffles in place by swapping each position with a randomly chosen index, so the
			// correct foods do not always sit first.
			for (int i = 0; i < foodList.Count; i++)
			{
				randomIndex = random.Next(0, foodList.Count-1);
				if (randomIndex != i)
				{
                    tempId = foodList[i];
                    foodList[i] = foodList[randomIndex];
                    foodList[randomIndex] = tempId;
                }
			}
			return foodList;
		}

		private void LoadBgModel(int handbookId, Action callbackFun)
		{
			OceanCreatureBean dataItem = DataMgrBase<OceanCreatureMgr>.instance.GetDataById(handbookId);
            // The background comes from the creature's first area entry and is built under bgNode
            // at the origin, with unit scale and no rotation.
            var areaDataItem = DataMgrBase<OceanCreatureAreaMgr>.instance.GetDataById(dataItem.Area1);
            GeneratePrefab(areaDataItem.AreaImage, areaDataItem.AreaImageAbname, delegate (GameObject obj)
            {
                var parentNodeTrans = Transform.Find("bgNode");
                obj.transform.SetParent(parentNodeTrans);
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
            Camera camera = bgArea.transform.Find("Camera").GetComponent<Camera>();
            // Sets the background prefab's own camera to depth 1.
            camera.depth = 1;
        }

        private void GeneratePrefab(string prefabName, string abName, Action<GameObject> callbackFun)
		{
			string tempName = prefabName + ".prefab";
			var resourceLoader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
			resourceLoader.LoadAssetAsync<GameObject>(tempName, abName, delegate (GameObject tempPrefab)
			{
				// As in GenerateEffect, a missing prefab means the callback never runs.
				if (tempPrefab == null)
				{
					return;
				}
				GameObject openEffect = GameObject.Instantiate(tempPrefab);
				if (callbackFun != null)
				{
					callbackFun(openEffect);
				}
			});
		}

		private void Move2TranckPos(int creaturId,GameObject go, Vector3 endPos, Action cb)
		{
            float moveTime = 3f;
            
            // After a TimerHeap delay of 1000, the food moves to endPos over 3 s, is destroyed,
            // and then invokes cb.
            var timer =TimerHeap.AddTimer(1000, 0, delegate ()
            {
                go.transform.DOMove(endPos, moveTime).OnComplete(delegate ()
                {
                    GameObject.Destroy(go);
                    if (cb != null)
                    {
                        cb();
                        }
                });
               
                #region 遍历所有的生物
                // Ordinary models shrink to 20% during the flight, while plankton scale all their
                // particle systems together down to zero.
                if (!IsPlankton(creaturId))
                {
                    var orgScale = go.transform.localScale;
                    go.transform.DOScale(orgScale * 0.2f, moveTime);
                }
                else
                {

                    var particals = go.GetComponentsInChildren<ParticleSystem>();
                    Vector3 sValue; 
                    // With no particle systems the tween starts from Vector3.one and has nothing
                    // to drive.
                    if (particals.Length <= 0)
                    {
                        Debug.LogError("浮游动生物没有粒子特效" + m_handbookId);
                        sValue = Vector3.one;
                    }
                    else
                    {
                        // The scale is read from the first particle system.
                        sValue = particals[0].transform.localScale;
                    }

                    DOTween.To(() => sValue, (Vector3 scale) =>
                    {
                        foreach (var partical in particals)
                        {
                            partical.transform.localScale = scale;
                        }
                    }, Vector3.zero, moveTime);
                } 
                #endregion

            });
            
			// Kept so Destroy can cancel the fly-in if the panel goes away before the timer fires.
			m_timerList.Add(timer);
		}

        /// <summary>
        /// 获取当前引导指示的食物item
        /// </summary>
        /// <returns></returns>
        public bool GetCurRightAnswerTrans(out Transform trans)
        {
            // Collects the slots that hold correct foods in slot order and returns the
            // m_guideNum-th one. Example: foods in slots 1 and 3 give [1,3], so guide 0 points at
            // slot 1, guide 1 at slot 3, and guide 2 returns false.
            List<int> rightAnswerList = new List<int>();
            for (int i = 0;i < m_handbookFoodList.Count;i++)
            {
                int foodId = m_handbookFoodList[i];
                if (m_foodList.Contains(foodId))
                {
                    rightAnswerList.Add(i);
                }
            }

            trans = null;

            if (m_guideNum >= rightAnswerList.Count)
            {
                return false;
            }

            int index = rightAnswerList[m_guideNum];

            trans = m_eatObjList[index].transform;
            return true;
        }

        #region 指示引导
        /// <summary>
        /// Runs only when the guide proxy says the food guide is needed, and loads the finger and
        /// then the ripple before attaching both to the first correct slot.
        /// </summary>
        private void OnHandleGuideEvent()
        {
            var guideContentProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            bool isNeedShowGuide = guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_HANDBOOK_FOOD);
            if (!isNeedShowGuide)
            {
                return;
            }

            var resArray = new string[] {
                Utils.GetAssetName("GuideFinger", AssetSuffixEnum.prefab),
                Utils.GetAssetName("finger_ripple", AssetSuffixEnum.prefab)
            };
            var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<GameObject>(resArray[0], AssetBundlePath.maps_tropic01_ui_guidefinger.ToString(), delegate (GameObject prefab)
            {
                resMgr.LoadAssetAsync<GameObject>(resArray[1], AssetBundlePath.maps_tropic01_effect_finger_ripple.ToString(), delegate (GameObject ripplePrefab) {
                    // Only the finger prefab is null-checked before both are instantiated.
                    if (prefab == null)
                    {
                        return;
                    }

                    Transform targetTrans;
                    if (!GetCurRightAnswerTrans(out targetTrans))
                    {
                        return;
                    }

                    //指示引导
                    m_guideFinger = GameObject.Instantiate(prefab);
                    // The finger is named after the guide event type.
                    m_guideFinger.name = GuideEventType.GUIDE_HANDBOOK_FOOD.ToString();
                    m_guideFinger.transform.SetParent(targetTrans, false);
                    m_guideFinger.transform.localPosition = Vector3.zero;
                    m_guideFinger.SetActive(true);

                    //指示点上的光圈
                    m_fingerRipple = GameObject.Instantiate(ripplePrefab);
                    m_fingerRipple.name = "finger_ripple";
                    m_fingerRipple.transform.SetParent(targetTrans.transform, false);
                    m_fingerRipple.transform.localPosition = Vector3.zero;
                    m_fingerRipple.SetActive(true);

                    // An overriding Canvas with sorting order LayerType + 10 draws the finger
                    // above the rest of this layer.
                    Canvas c = m_guideFinger.AddComponent<Canvas>();
                    c.overrideSorting = true;
                    c.sortingOrder = ((int)LayerType) + 10;
                    c.sortingLayerName = LayerType.ToString();

                    //指示缩放动画
                    m_guideScaleTweener = targetTrans.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

                    // After a TimerHeap delay of 600, the finger loops a 2 s move toward world
                    // zero, restarting each time.
                    TimerHeap.AddTimer(600, 0, delegate () {
                        m_guideTweener = m_guideFinger.transform.DOMove(Vector3.zero, 2).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
                    });
                });
            });
        }

        /// <summary>
        /// Called after each correct drop: it moves the finger and ripple to the next correct slot,
        /// or ends the guide when none remain.
        /// </summary>
        private void OnHandleGuideEventOver()
        {
            var guideContentProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            if (guideContentProxy.IsFinishGuide())
            {
                return;
            }

            // The guide advances only while the proxy reports the food guide flow as saveable.
            bool isNeedShowGuide = guideContentProxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_HANDBOOK_FOOD);
            if (!isNeedShowGuide)
            {
                return;
            }

            m_guideNum++;

            Transform targetTrans;
            if (GetCurRightAnswerTrans(out targetTrans))
            {
                m_guideFinger.transform.SetParent(targetTrans, false);
                m_guideFinger.transform.localPosition = Vector3.zero;
                m_guideFinger.SetActive(true);

                m_fingerRipple.transform.SetParent(targetTrans, false);
                m_fingerRipple.transform.localPosition = Vector3.zero;
                m_fingerRipple.SetActive(true);

                // Resets the looping finger move so it starts from the finger's new slot position.
                m_guideTweener.ChangeStartValue(m_guideFinger.transform.position);

                if (m_guideScaleTweener != null)
                {
                    // The old slot's pulse is paused (it keeps whatever scale it had) and a new
                    // 1.0-to-1.1 pulse starts on the next slot.
                    m_guideScaleTweener.Pause();
                    m_guideScaleTweener = targetTrans.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                }
            }
            else
            {
                // With no correct slot left, the finished guide step is reported and the finger is
                // hidden.
                EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_HANDBOOK_FOOD);
                m_guideFinger.gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
