/*
 * Runs a drag-and-drop jigsaw for a list of animals taken from a table row and shuffled, showing
 * one animal at a time. Each animal's prefab supplies hidden target slots, and LoadPuzzlePiecesImg
 * fills a scroll list with one randomly ordered copy of each slot's sprite. A piece counts as
 * placed when it is dropped within disLimit screen pixels of its slot, or when key input moves it
 * there. The drag and key paths share puzzlePieceCompleteNum; when it reaches the slot count,
 * OnCompletePuzzleOne advances animalIndex, tweens the slider and, after a timer, either loads the
 * next animal or leaves the game. Key input stays locked while each animal's name intro plays.
 */
using DG.Tweening;
using Common;
using System;
using System.Collections.Generic;
using ResourceLoader;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using Core;
using Newtonsoft.Json;
using proxy;

namespace UI
{
    /// <summary>
    /// Init must run before Show, because Show and the methods it starts use the roots, scroll
    /// view, buttons and name nodes that Init looks up.
    /// </summary>
    public class PuzzlePanel : UIBase
    {
        private Transform puzzleRoot;
        private Transform puzzlePrefabTrans;
        /// <summary>
        /// Target slot images in the prefab's child order, so an index into this list identifies a
        /// slot; it is cleared between animals.
        /// </summary>
        private List<Image> puzzlePrefabPiecesList = new List<Image>();
        /// <summary>
        /// List item objects in creation order; index i here matches key i of the two key-input
        /// dictionaries.
        /// </summary>
        private List<GameObject> choosePiecesList = new List<GameObject>();
        private Slider slider;
        private GameObject puzzleItem;
        private ScrollRect scrollRect;
        private Transform scrollContent;
        //当前屏幕画布空间尺寸
        private RectTransform uiRectTrans;
        //屏幕画布摄像机
        private Camera uiCanvasCamera;
        //从鼠标点击点到挑选的碎片图片锚点的偏移向量
        private Vector3 directVec3;
        //挑选碎片的图片，用来做颜色改变
        private Image pieceImg;
        //放到哪片碎片上去判定 缓存一下
        private RectTransform pieceRt;
        private Button moveUp;
        private Button moveDown;

        //拼图提示框
        private Vector3 ep;
        private Transform m_fishNameNodeTrans;
        private Transform m_fishEnNameNode;
        private Transform m_fishChNameNode;
        private AudioSource m_audioSource;
        private uint m_nameTimerId = 0;
        private uint welcomTimerId;
        private uint puzzleEffTimerId;
        private Transform m_backBtnTrans;
        private Button m_backBtn;
        private GameObject puzzleEffObj;
        private GameObject puzzleOneSucEffObj;

        /// <summary>
        /// Translucent black put on a slot while a piece is on its way to it, so the slot shows as
        /// a hint; white marks it filled.
        /// </summary>
        private Color m_grayColor = new Color(0, 0, 0, 0.35f);

        /// <summary>
        /// Shared id for the name intro and slider tweens, so Hide and Destroy can kill them
        /// together.
        /// </summary>
        private string textTweenId = "textTween";

        private GameObject handleImg1;
        private GameObject handleImg2;

        //避免快速点击播放声音
        private float clickTime;

        // 待挑选列表中的碎片索引 用于展示选中的碎片
        private int choosePieceIndex;

        private int id;

        bool m_IsClickOnMain = false;

        Animal_puzzleBean bean;

        /// <summary>
        /// Largest distance, in screen pixels, between a dropped piece and its slot that still
        /// counts as a correct drop.
        /// </summary>
        float disLimit = 100f;

        //从0开始的值 表示小动物朵数 需要拼comIndex朵小动物
        private int animalIndex;

        /// <summary>
        /// Only assigns layer, show type, bundle and asset name; no scene objects exist yet, so
        /// every lookup waits for Init.
        /// </summary>
        public PuzzlePanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_PuzzlePanel";
            AssetName = "PuzzlePanel.prefab";
            HideNeedDestory = true;
        }

        ResourceManagerNew resMgr;

        private float studyTime = 0.0f;
        private int puzzlePieceCompleteNum = 0;

        private int totalPage = 0;//总页数
        private int totalPageItemNum = 0;//总的碎片数
        /// <summary>
        /// Normalized scroll distance for one item, 1 / (pieces − onePageNum), or 0 when every
        /// piece fits on one page.
        /// </summary>
        private float perItemValue = 0;//每个碎片移动的值
        private int onePageNum = 3;
        private int pageIndex;//拿到的值
        /// <summary>
        /// Normalized scroll positions, one per page of onePageNum items, indexed by pageIndex.
        /// </summary>
        private float[] pageValueArr;
        /// <summary>
        /// Animal ids in shuffled order; animalIndex walks this list.
        /// </summary>
        private List<int> animalIds = new List<int>();//拿到的数

        private int pointId;

        private Button m_skipBtn;

        private int m_iSelectUIidx;

        public override void Init(GameObject go)
        {
            base.Init(go);
            puzzleRoot = Transform.Find("PuzzleAnimal/prefabNode");
            slider = Transform.Find("slider").GetComponent<Slider>();
            handleImg1 = Transform.Find("slider/Handle Slide Area/Handle/img1").gameObject;
            handleImg2 = Transform.Find("slider/Handle Slide Area/Handle/img2").gameObject;
            scrollRect = Transform.Find("PuzzleFrame/Scroll View").GetComponent<ScrollRect>();
            scrollContent = Transform.Find("PuzzleFrame/Scroll View/Viewport/Content");
            puzzleItem = Transform.Find("PuzzleFrame/Scroll View/Viewport/Content/PuzzleItem").gameObject;
            uiRectTrans = TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();
            uiCanvasCamera = TSingletonM<UIManager>.GetInstance().Canvas.worldCamera;
            pieceImg = Transform.Find("PieceImg").GetComponent<Image>();
            moveUp = Transform.Find("PuzzleFrame/moveUp").GetComponent<Button>();
            moveDown = Transform.Find("PuzzleFrame/moveDown").GetComponent<Button>();
            pieceRt = pieceImg.GetComponent<RectTransform>();

            //拼图提示框
            m_fishNameNodeTrans = Transform.Find("PuzzleAnimal/fishNameNode");
            m_fishEnNameNode = m_fishNameNodeTrans.Find("enName");
            m_fishChNameNode = m_fishNameNodeTrans.Find("chName");
            m_audioSource = Transform.GetComponent<AudioSource>();
            m_backBtnTrans = Transform.Find("backBtn");
            m_backBtn = m_backBtnTrans.GetComponent<Button>();
            m_backBtn.onClick.AddListener(OnClickPuzzleBack);
            resMgr = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();

            moveUp.onClick.AddListener(OnClickMoveUp);
            moveDown.onClick.AddListener(OnClickMoveDown);

            slider.onValueChanged.AddListener(OnSliderValueChanged);
            handleImg2.SetActive(false);

            // Only one touch is read, so only one piece can be dragged at a time; Hide and Destroy
            // turn multi-touch back on.
            Input.multiTouchEnabled = false;

            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);
        }

        /// <summary>
        /// data[0] must box an int and data[1] a bool, or the unboxing casts throw. The three
        /// animal ids of the puzzle row are queued, and the first animal is shown with the list
        /// scrolled to the top.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            studyTime = Time.realtimeSinceStartup;
            id = (int)data.data[0];
            m_IsClickOnMain = (bool)data.data[1];
            m_skipBtn.gameObject.SetActive(false);
            Debug.Log("id:" + id);
            //读表
            bean = ExcelParser.DataMgrBase<Animal_puzzleMgr>.instance.GetDataById(id);
            animalIds.Add(bean.Animal1);
            animalIds.Add(bean.Animal2);
            animalIds.Add(bean.Animal3);
            // The order returned here decides which animal comes first and which comes last.
            animalIds = Common.Utils.RandomSortList(animalIds);
            // 1 is the top of the scroll range, the same value as pageValueArr[0].
            scrollRect.verticalNormalizedPosition = 1;
            pageIndex = 0;
            ShowNextPuzzle();
        }

        /// <summary>
        /// Kills the name intro and slider tweens and all three timers, so none of their callbacks
        /// runs on this panel after it hides.
        /// </summary>
        public override void Hide()
        {
            DOTween.Kill(textTweenId);
            TimerHeap.DelTimer(welcomTimerId);
            TimerHeap.DelTimer(m_nameTimerId);
            TimerHeap.DelTimer(puzzleEffTimerId);
            Input.multiTouchEnabled = true;
            base.Hide();
        }

        /// <summary>
        /// Repeats Hide's cleanup so it also happens when Destroy is called directly.
        /// </summary>
        public override void Destroy()
        {
            DOTween.Kill(textTweenId);
            TimerHeap.DelTimer(welcomTimerId);
            TimerHeap.DelTimer(m_nameTimerId);
            TimerHeap.DelTimer(puzzleEffTimerId);
            Input.multiTouchEnabled = true;
            base.Destroy();
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            // Pressing A plays the whole-animal effect at the puzzle root, whatever the puzzle
            // state.
            if (Input.GetKeyDown(KeyCode.A))
            {
                PlayPuzzleOneAniSucEff(puzzleRoot.position);
            }
        }

        public override void AddNotify()
        {
            base.AddNotify();

            // RemoveNotify removes this same handler, so the two registrations must stay paired.
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Acts only when UIManager reports this panel as the top one. Key 4 works as the back
        /// button, 23 and 66 place the selected piece, and 19 and 20 move the selection to the
        /// previous or next unplaced list slot. Null entries in m_tvUiSelectDic mark pieces already
        /// placed by key and are skipped; if no live slot is found, the selection stays put.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.PuzzlePanel) return;
            if (keyCode == 4)
            {
                OnClickPuzzleBack();
                return;
            }
            if (keyCode == 23 || keyCode == 66)
            {
                _DealKeyOpr(m_iSelectUIidx);
                return;
            }
            if (keyCode == 19)
            {
                if (m_iSelectUIidx > 0)
                {
                    for (int i = m_iSelectUIidx - 1; i >= 0; i--)
                    {
                        if (null == m_tvUiSelectDic[i]) continue;
                        m_iSelectUIidx = i;
                        break;
                    }
                }
                _SetUIButtonSelect(m_iSelectUIidx);
                // Scrolls up once the selection moves above the last page. With 7 slots, moving to
                // index 3 (below 7 − 3 = 4) while on page 1 scrolls to page 0.
                if (m_iSelectUIidx < (m_tvUiSelectDic.Count - onePageNum) && pageIndex > 0) OnClickMoveUp();
                return;
            }
            if (keyCode == 20)
            {
                if (m_iSelectUIidx < (m_tvUiSelectDic.Count - 1))
                {
                    for (int i = m_iSelectUIidx + 1; i < m_tvUiSelectDic.Count; i++)
                    {
                        if (null == m_tvUiSelectDic[i]) continue;
                        m_iSelectUIidx = i;
                        break;
                    }
                }
                _SetUIButtonSelect(m_iSelectUIidx);
                // Scrolls down once the selection passes the first onePageNum slots, and only from
                // page 0, so with 7 slots keys bring the list to page 1.
                if (m_iSelectUIidx >= onePageNum && pageIndex == 0) OnClickMoveDown();
                return;
            }
        }

        /// <summary>
        /// Key i is the list slot index and the value is that item's "Select" highlight; it is set
        /// to null once the piece is placed by key.
        /// </summary>
        Dictionary<int, GameObject> m_tvUiSelectDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Maps a list slot index to its target slot index in puzzlePrefabPiecesList.
        /// </summary>
        Dictionary<int, int> m_tvPieceIndexDic = new Dictionary<int, int>();
        /// <summary>
        /// Shows the highlight for key and hides every other one; null slots are skipped, so a key
        /// with no live entry leaves all highlights hidden.
        /// </summary>
        private void _SetUIButtonSelect(int key)
        {
            foreach (var item in m_tvUiSelectDic.Keys)
            {
                if (null == m_tvUiSelectDic[item]) continue;
                if (item == key)
                {
                    m_tvUiSelectDic[item].SetActive(true);
                }
                else
                {
                    m_tvUiSelectDic[item].SetActive(false);
                }
            }
        }

        /// <summary>
        /// True blocks key placement. It stays true from ShowNextPuzzle until the name intro ends,
        /// while a key move is animating, and across an animal change.
        /// </summary>
        bool m_bKeyOprNow = true;
        /// <summary>
        /// Moves the piece at list slot idx into its slot with a tween instead of a drag. The guard
        /// makes a second key press during the 1 s move do nothing.
        /// </summary>
        private void _DealKeyOpr(int idx)
        {
            if (m_bKeyOprNow) return;
            m_bKeyOprNow = true;
            GameObject chooseGameObj = choosePiecesList[idx];
            Image choosePieceImage = GetPieceImage(chooseGameObj.transform);
            RectTransform puzzleItem = choosePieceImage.rectTransform;
            // Reparenting to the panel root takes the piece out of the scroll list, so it can
            // travel across the screen to its slot.
            puzzleItem.SetParent(Transform);
            AspectRatioFitter aspectRatioFitter = puzzleItem.GetComponent<AspectRatioFitter>();

            // With any other mode the fitter would keep resizing the image to its list slot and
            // undo SetNativeSize.
            aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.None;
            puzzleItem.transform.localScale = Vector3.one;
            Image image = puzzleItem.GetComponent<Image>();
            image.SetNativeSize();

            // Centre anchors match those set in OnBeginDragPuzzle.
            image.rectTransform.anchorMax = Vector2.one / 2;
            image.rectTransform.anchorMin = Vector2.one / 2;

            int pieceIndex = m_tvPieceIndexDic[idx];
            Image targetPieceImg = puzzlePrefabPiecesList[pieceIndex];
            targetPieceImg.gameObject.SetActive(true);
            targetPieceImg.color = m_grayColor;

            // On arrival the slot turns white, the list item and the moving image are destroyed
            // and the slot is marked null. The selection then jumps to the first remaining slot,
            // scrolling up one page if not on page 0, and the count is checked as in
            // OnEndDragPuzzle. After the final piece the lock stays on for OnCompletePuzzleOne.
            image.transform.DOMove(targetPieceImg.transform.position, 1f).OnComplete(() =>
            {
                targetPieceImg.color = Color.white;
                GameObject.Destroy(choosePiecesList[idx]);
                GameObject.Destroy(puzzleItem.gameObject);

                m_tvUiSelectDic[idx] = null;
                for (int i = 0; i < m_tvUiSelectDic.Count; i++)
                {
                    if (null == m_tvUiSelectDic[i]) continue;
                    m_iSelectUIidx = i;
                    _SetUIButtonSelect(m_iSelectUIidx);
                    if (pageIndex > 0) OnClickMoveUp();
                    break;
                }
                PlayPuzzlePieceSucEff(targetPieceImg.transform.position);
                puzzlePieceCompleteNum++;
                if (puzzlePieceCompleteNum == puzzlePrefabPiecesList.Count)
                {
                    PlayModuleAudio(PuzzleAudioBox.PuzzleCompleteOne);
                    OnCompletePuzzleOne();
                }
                else
                {
                    m_bKeyOprNow = false;
                    PlayModuleAudio(PuzzleAudioBox.PuzzleSuc);
                }
                ActiveMoveBtn();
            });
        }

        /// <summary>
        /// 鼠标好像只用按下去 不用点击抬起才有这个事件
        /// </summary>
        private void OnClickDownPuzzle(PointerEventData eventData, RectTransform puzzleItem, int pieceIndex)
        {
        }

        /// <summary>
        /// Lifts the image out of its list item to the panel root; SetParent makes it the last
        /// child, so it draws over its siblings. It then gets native size and centre anchors,
        /// records which list item it came from and shows its slot as a gray hint. The offset from
        /// the pointer to the piece is stored so the piece does not jump under the pointer.
        /// </summary>
        void OnBeginDragPuzzle(PointerEventData eventData, RectTransform puzzleItem, int pieceIndex, int chooseIndex)
        {
            //改变了碎片在层次的位置
            puzzleItem.SetParent(Transform);
            AspectRatioFitter aspectRatioFitter = puzzleItem.GetComponent<AspectRatioFitter>();
            aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.None;
            puzzleItem.transform.localScale = Vector3.one;
            Image image = puzzleItem.GetComponent<Image>();
            image.SetNativeSize();

            image.rectTransform.anchorMax = Vector2.one / 2;
            image.rectTransform.anchorMin = Vector2.one / 2;

            choosePieceIndex = chooseIndex;
            Vector2 localPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(uiRectTrans, eventData.position, uiCanvasCamera, out localPos))
            {
                // Example: pointer at (100, 50) and piece at (80, 40) give (20, 10); dragging the
                // pointer to (200, 60) then puts the piece at (180, 50).
                directVec3 = (Vector3)localPos - puzzleItem.localPosition;
                puzzlePrefabPiecesList[pieceIndex].gameObject.SetActive(true);
                puzzlePrefabPiecesList[pieceIndex].color = m_grayColor;
            }
        }

        /// <summary>
        /// Converts each pointer position into canvas-local space and keeps the piece at the offset
        /// recorded when the drag began; if the conversion fails, the piece stays where it was.
        /// </summary>
        void OnDragPuzzle(PointerEventData eventData, RectTransform puzzleItem, int pieceIndex)
        {

            Vector2 localPos;
            // OnBeginDrag和OnEndDrag都有监听 因为EndDrag把鼠标放在这个image执行的是OnBegin
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(uiRectTrans, eventData.position, uiCanvasCamera, out localPos))
            {
                puzzleItem.localPosition = (Vector3)localPos - directVec3;
            }

            return;

        }

        void OnEndDragPuzzle(PointerEventData eventData, RectTransform puzzleItem, int pieceIndex)
        {
            Image pieceImg = puzzlePrefabPiecesList[pieceIndex];
            RectTransform pieceRt = pieceImg.GetComponent<RectTransform>();

            //要等渲染结束计算坐标 所以判定的时候屏幕坐标转世界坐标
            Vector3 v1 = uiCanvasCamera.WorldToScreenPoint(pieceRt.position);
            Vector3 v2 = uiCanvasCamera.WorldToScreenPoint(puzzleItem.position);
            var v3 = Vector2.Distance(v1, v2);
            // Example: slot at (400, 300) and piece at (460, 380) are 100 pixels apart, equal to
            // disLimit, so the drop counts.
            if (Vector2.Distance(v1, v2) <= disLimit)
            {
                pieceImg.color = Color.white;
                // Which list item to destroy comes from choosePieceIndex, set in
                // OnBeginDragPuzzle; the dragged image now sits under the panel root and is
                // destroyed separately.
                GameObject.Destroy(choosePiecesList[choosePieceIndex]);
                GameObject.Destroy(puzzleItem.gameObject);
                PlayPuzzlePieceSucEff(puzzlePrefabPiecesList[pieceIndex].transform.position);
                puzzlePieceCompleteNum++;
                // The drag and key paths both add to this count; reaching the slot count finishes
                // the current animal.
                if (puzzlePieceCompleteNum == puzzlePrefabPiecesList.Count)
                {
                    PlayModuleAudio(PuzzleAudioBox.PuzzleCompleteOne);
                    OnCompletePuzzleOne();
                }
                else
                {
                    PlayModuleAudio(PuzzleAudioBox.PuzzleSuc);
                }
                ActiveMoveBtn();
            }
            else
            {
                // On a miss the slot hint is hidden again and the piece goes back into the list
                // item it came from.
                PlayModuleAudio(PuzzleAudioBox.PuzzleWrong);
                if (pieceImg) // 没放在正确位置
                {
                    pieceImg.color = Color.white;
                    pieceImg.gameObject.SetActive(false);
                }
                RecoverPuzzleItem(puzzleItem);
            }
        }

        /// <summary>
        /// Locks key input, advances animalIndex and tweens the slider over 500 ms. Both branches
        /// play the big effect and then wait 2000 ms (2 s × 1000) before the next step; the stored
        /// timer id lets Hide and Destroy cancel that wait.
        /// </summary>
        private void OnCompletePuzzleOne()
        {
            m_bKeyOprNow = true;
            //动画完成
            animalIndex++;
            RefreProgress(500);
            //换小动物
            float dis = 2f;
            uint delayTimes = (uint)(dis * 1000);
            // With three animals this branch runs after the third, when animalIndex becomes 3; the
            // lock is released only after OnCompletePuzzleAll.
            if (animalIds.Count == animalIndex)
            {
                PlayPuzzleOneAniSucEff(puzzleRoot.position);
                puzzleEffTimerId = TimerHeap.AddTimer(delayTimes, 0, () =>
                {
                    OnCompletePuzzleAll();
                    m_bKeyOprNow = false;
                });
                return;
            }

            // Only resets the count and the two lists. The old prefab is destroyed later in
            // ShowNextPuzzle, and each list item was already destroyed when its piece was placed.
            ClearPuzzleDestop();
            PlayPuzzleOneAniSucEff(puzzleRoot.position);
            puzzleEffTimerId = TimerHeap.AddTimer(delayTimes, 0, () =>
            {
                ShowNextPuzzle();
            });
        }

        private void OnCompletePuzzleAll()
        {
            Debug.Log("完成所有拼图:");
            OnClickContinue();
        }

        /// <summary>
        /// Steps one page up and clamps to the array, so at page 0 the index stays 0.
        /// ShowNextPuzzle also calls it to apply pageIndex to a new animal's array.
        /// </summary>
        void OnClickMoveUp()
        {
            pageIndex--;
            pageIndex = Mathf.Clamp(pageIndex, 0, pageValueArr.Length - 1);
            scrollRect.verticalNormalizedPosition = pageValueArr[pageIndex];
            Debug.Log("OnClickMoveUp:" + pageIndex + "--value:" + pageValueArr[pageIndex]);
        }

        /// <summary>
        /// Steps one page down; at the last page the clamp keeps the index in place.
        /// </summary>
        void OnClickMoveDown()
        {
            pageIndex++;
            pageIndex = Mathf.Clamp(pageIndex, 0, pageValueArr.Length - 1);
            scrollRect.verticalNormalizedPosition = pageValueArr[pageIndex];
            Debug.Log("OnClickMoveUp:" + pageIndex + "--value:" + pageValueArr[pageIndex]);
        }

        /// <summary>
        /// Exit takes two presses. A press 2.5 s or more after the last recorded one plays a wobble
        /// of three rotations (to −90°, to −45°, back to 0 within 2.4 s) and records the time. A
        /// second press within 2.5 s kills the wobble and asks for TopicMainPanel, with this panel
        /// listed to hide. clickTime starts at 0, so the first press after 2.5 s of game time
        /// always wobbles.
        /// </summary>
        private void OnClickPuzzleBack()
        {
            PlayBtnAudio();
            if (Time.time - clickTime >= 2.5f)
            {
                clickTime = Time.time;
                var tweener1 = m_backBtnTrans.DOLocalRotate(new Vector3(0f, 0f, -90f), 1.0f, RotateMode.Fast);
                tweener1.SetEase(Ease.OutBack);
                tweener1.SetId("btnTween");
                var tweener2 = m_backBtnTrans.DOLocalRotate(new Vector3(0f, 0f, -45f), 0.8f, RotateMode.Fast);
                tweener2.SetDelay(0.8f);
                tweener2.SetEase(Ease.OutQuad);
                tweener2.SetId("btnTween");
                var tweener3 = m_backBtnTrans.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.8f, RotateMode.Fast);
                tweener3.SetDelay(1.6f);
                tweener3.SetEase(Ease.OutQuad);
                tweener3.SetId("btnTween");
            }
            else
            {
                DOTween.Kill("btnTween");
                UIData uIData = new UIData();
                uIData.needHidePanelList = new List<PanelType> { PanelType.PuzzlePanel };
                EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel.ToString(), PanelType.TopicMainPanel, uIData);
            }
        }


        private void OnClickContinue()
        {
            // If the current practice state is not finished and auto-learn is on, the state is
            // saved and the reward effect plays; then this panel is destroyed and the next game is
            // requested with no arguments. Otherwise SavePracticeState runs as the else-if
            // condition, and both remaining branches send the next-game event with this panel and
            // true after the reward effect.
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            PracticeMainProxy practiceMainProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            if (practiceMainProxy.IsFinishState(practiceMainProxy.GetCurPracticeState()) == false && practiceMainProxy.GetAutoLearn())
            {
                practiceMainProxy.SavePracticeState();
                Action finishCallBack = () =>
                {
                    EventDispatcher.TriggerEvent<PanelType>(UIEventsType.DestoryUIPanel.ToString(), PanelType.PuzzlePanel);
                    EventDispatcher.TriggerEvent(PracticeMainEventType.TopicNotficNextGame);
                };
                practiceMainProxy.AutoRewardEffectJumpNext(finishCallBack);
                return;
            }
            else if (practiceMainProxy.SavePracticeState() == true)
            {
                Action finishAction = () =>
                {
                    EventDispatcher.TriggerEvent<PanelType, bool>(PracticeMainEventType.TopicNotficNextGame, PanelType.PuzzlePanel, true);
                };
                practiceMainProxy.AutoRewardEffectJumpNext(finishAction);
            }
            else
            {
                Action finishCb = () =>
                {
                    EventDispatcher.TriggerEvent<PanelType, bool>(PracticeMainEventType.TopicNotficNextGame, PanelType.PuzzlePanel, true);
                };
                practiceMainProxy.AutoRewardEffectJumpNext(finishCb);
            }

            Debug.Log("拼图完成!");
        }

        //更新动画表现
        void RefreProgress(uint moveTimes)
        {
            // Tweens the slider to animalIndex / animal count over moveTimes milliseconds. With 3
            // animals and 500, the first completion moves it to 0.333 in 0.5 s.
            int totalAnimalNum = animalIds.Count;
            int animalIndex = this.animalIndex;
            float onesScale = animalIndex / (float)totalAnimalNum;
            float dis = moveTimes / 1000f;
            DOTween.To(() => slider.value, x => slider.value = x, onesScale, dis).SetEase(Ease.Linear).SetId(textTweenId);
        }


        void OnSliderValueChanged(float progress)
        {
            // With 3 animals the slider goes 0 → 0.333 → 0.667 → 1, so img1 shows only at the
            // start and img2 only at the end.
            handleImg1.SetActive(progress <= 0.1f);
            handleImg2.SetActive(progress >= 0.798);
        }
        /// <summary>
        /// UI播放通用按钮音效
        /// </summary>
        public void PlayBtnAudio()
        {
            // The button sound is row 130001 of the audio table, sent as a UI sound event with its
            // bundle name.
            AudioFilesBean audioFilesBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioFilesBean.AudioName + ".ogg", audioFilesBean.AbName);
        }

        void ClearPuzzleDestop()
        {
            puzzlePieceCompleteNum = 0;
            choosePiecesList.Clear();
            puzzlePrefabPiecesList.Clear();
        }

        /// <summary>
        /// If the list item has no "GameObject" child, the image stays under the panel root but
        /// still gets its aspect settings back.
        /// </summary>
        void RecoverPuzzleItem(RectTransform puzzleItem)
        {
            var targetRawImgParent = choosePiecesList[choosePieceIndex].transform.Find("GameObject");
            if (targetRawImgParent != null)
            {
                puzzleItem.SetParent(targetRawImgParent);
            }

            Image image = puzzleItem.GetComponent<Image>();
            SetAspect(image);
        }

        //获取预设名字
        string GetPuzzlePrefabName(int animalId)
        {
            // Builds the prefab file name from the creature row's Card field; an unknown id is
            // logged and string.Empty is returned.
            OceanCreatureBean ocBean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(animalId);
            if (ocBean != null)
            {
                return ocBean.Card + ".prefab";
            }
            Debug.Log("--->拼图预设不存在:" + animalId);
            return string.Empty;
        }
        /// <summary>
        /// Loads the animal prefab asynchronously, while the name voice starts at once without
        /// waiting for the load. For index 0 a welcome voice plays first, and the name follows
        /// after the clip's length. If the prefab fails to load, cb never runs and no list items
        /// appear.
        /// </summary>
        void LoadPuzzleAnimals(int index, Action cb)
        {
            int aniId = animalIds[index];
            string prefabName = GetPuzzlePrefabName(aniId);

            string spriteAB = CreatureParse.GetPuzzleCardPrefabAB(aniId);

            resMgr.LoadAssetAsync<GameObject>(prefabName, spriteAB, (prefab) =>
            {
                if (prefab == null)
                {
                    return;
                }
                GameObject puzzleprefabObj = GameObject.Instantiate(prefab);
                OceanCreatureBean bean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(aniId);
                puzzleprefabObj.gameObject.name = bean.Model;
                puzzlePrefabTrans = puzzleprefabObj.transform;
                puzzlePrefabTrans.SetParent(puzzleRoot);
                puzzlePrefabTrans.localScale = Vector3.one;
                puzzlePrefabTrans.localPosition = Vector3.zero;

                //游戏执行过程中不需要挑选碎片，把碎片图片隐藏，以后通过比较碎片与挑选图片坐标是否进入得出我们接下来要进行的操作
                for (int i = 0; i < puzzlePrefabTrans.childCount; i++)
                {
                    Transform ts = puzzlePrefabTrans.GetChild(i);
                    ts.gameObject.SetActive(false);
                    Image img = ts.GetComponent<Image>();
                    // The order of this list defines the slot indices that LoadPuzzlePiecesImg and
                    // the key dictionaries use.
                    puzzlePrefabPiecesList.Add(img);
                }
                // Stays hidden until the name intro started by ShowNextPuzzle ends.
                puzzleRoot.gameObject.SetActive(false);
                InitScrollData();
                //初始化单个拼图数据 
                if (cb != null)
                {
                    cb();
                }
            });
            if (index == 0)
            {
                m_fishNameNodeTrans.gameObject.SetActive(false);
                int welcomId = 430008;
                string welcomeVoiceName = CommonVoiceParse.GetVoiceByID(welcomId);
                string welcomeVoiceAb = CommonVoiceParse.GetVoiceAbNameByID(welcomId);
                PlaySoundCb(welcomeVoiceName, welcomeVoiceAb, m_audioSource, (clipLen) =>
                {
                    // The timer waits for the whole welcome clip; for example, a 2.4 s clip gives
                    // 2400 ms.
                    var time = (uint)(clipLen * 1000);
                    welcomTimerId = TimerHeap.AddTimer(time, 0, () =>
                    {
                        PlayNameAudio(aniId, m_audioSource);
                    });
                });
            }
            else
            {
                PlayNameAudio(aniId, m_audioSource);
            }
        }

        /// <summary>
        /// Shows the arrows only while more pieces remain than fit on one page. With 7 slots and 4
        /// placed, 3 remain and both arrows hide.
        /// </summary>
        void ActiveMoveBtn()
        {
            int TotalResidueItemNum = puzzlePrefabPiecesList.Count - puzzlePieceCompleteNum;
            if (TotalResidueItemNum <= onePageNum)
            {
                moveUp.gameObject.SetActive(false);
                moveDown.gameObject.SetActive(false);
            }
            else
            {
                moveUp.gameObject.SetActive(true);
                moveDown.gameObject.SetActive(true);
            }
        }

        void InitScrollData()
        {
            // Uses the prefab's child count, which equals puzzlePrefabPiecesList.Count at this
            // point.
            totalPageItemNum = puzzlePrefabTrans.childCount;
            // 7 pieces give Ceiling(7 / 3) = 3 pages; 3 or fewer pieces give one page with the
            // value 1.
            totalPage = (int)Math.Ceiling((totalPageItemNum / 3f));
            if (totalPageItemNum <= onePageNum)
            {
                perItemValue = 0f;
            }
            else
            {
                perItemValue = (1f / (totalPageItemNum - onePageNum));
            }
            pageValueArr = new float[totalPage];
            for (int index = 0; index < totalPage; index++)
            {
                // Page values start at 1 (the top) and are clamped at 0; for 7 pieces this gives
                // 1, 0.25, 0.
                float val = (1f - perItemValue * onePageNum * index);
                val = val < 0f ? 0f : val;
                pageValueArr[index] = val;
            }
        }

        /// <summary>
        /// 设置动物名字
        /// </summary>
        /// <param name="fishID"></param>
        void SetFishModelName(int fishID)
        {
            // Shows the name node for the current language, CN or EN, and fills its "name" text;
            // for any other language both nodes keep their state.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                m_fishChNameNode.gameObject.SetActive(true);
                m_fishEnNameNode.gameObject.SetActive(false);
                OceanCreatureDes_zh_CNBean zhCNBean = ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(fishID);
                OceanCreatureDes_enBean enBean = ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(fishID);
                m_fishChNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(fishID);

            }
            else if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                m_fishChNameNode.gameObject.SetActive(false);
                m_fishEnNameNode.gameObject.SetActive(true);
                OceanCreatureDes_enBean enBean = ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(fishID);
                m_fishEnNameNode.Find("name").GetComponent<Text>().text = CreatureParse.GetName(fishID);
            }
        }
        /// <summary>
        /// Destroys the previous animal's prefab, starts loading the next one and plays the name
        /// intro while key input is locked. When the intro ends, the list and slots appear, the
        /// arrows are updated, the scroll is applied through OnClickMoveUp, the first list slot is
        /// highlighted and keys unlock.
        /// </summary>
        private void ShowNextPuzzle()
        {
            if (puzzleRoot.childCount != 0) GameObject.Destroy(puzzleRoot.GetChild(0).gameObject);
            //加载小动物
            LoadPuzzleAnimals(animalIndex, () =>
            {
                LoadPuzzlePiecesImg(animalIndex);
            });
            m_bKeyOprNow = true;
            PlayTextTween(() =>
            {
                scrollContent.gameObject.SetActive(true);
                puzzleRoot.gameObject.SetActive(true);
                ActiveMoveBtn();
                OnClickMoveUp();
                m_iSelectUIidx = 0;
                _SetUIButtonSelect(0);
                m_bKeyOprNow = false;
            });
        }

        #region Animation
        /// <summary>
        /// Fills in the name, centres the node and grows it to 1.3 over 1 s, then waits 1 s. It
        /// then shrinks back to 1 while moving to the world position saved in ep over 1 s, and cb
        /// runs when the move ends, about 3 s in.
        /// </summary>
        void PlayTextTween(Action cb)
        {
            int animalId = animalIds[animalIndex];
            SetFishModelName(animalId);
            m_fishNameNodeTrans.gameObject.SetActive(true);
            ep = m_fishNameNodeTrans.position;
            m_fishNameNodeTrans.transform.localPosition = Vector3.zero;
            Sequence textSeq = DOTween.Sequence();
            Tweener textT1 = m_fishNameNodeTrans.DOScale(Vector3.one * 1.3f, 1f).SetEase(Ease.OutBack);
            textSeq.Append(textT1).AppendInterval(1f).AppendCallback(() =>
            {
                m_fishNameNodeTrans.DOScale(Vector3.one, 1f).SetEase(Ease.InQuint).SetId(textTweenId);
                m_fishNameNodeTrans.DOMove(ep, 1f).SetEase(Ease.InQuint).Play().OnComplete(() =>
                {
                    cb?.Invoke();
                }).SetId(textTweenId);
            }).SetId(textTweenId);
        }

        /// <summary>
        /// Reuses one effect object; turning it off and on restarts it at the new position. The
        /// first call loads it asynchronously, so it shows only once the load has finished.
        /// </summary>
        private void PlayPuzzlePieceSucEff(Vector3 pos)
        {
            if (puzzleEffObj)
            {
                puzzleEffObj.transform.position = pos;
                puzzleEffObj.SetActive(false);
                puzzleEffObj.SetActive(true);
            }
            else
            {
                GenerateEffect("puzzle_stars", GetEffAbName("puzzle_stars"), (obj) =>
                {
                    puzzleEffObj = obj;
                    puzzleEffObj.transform.position = pos;
                    puzzleEffObj.transform.SetParent(Transform);
                });
            }
        }

        /// <summary>
        /// Same reuse-or-load pattern as PlayPuzzlePieceSucEff, with its own cached object for the
        /// whole-animal effect.
        /// </summary>
        private void PlayPuzzleOneAniSucEff(Vector3 pos)
        {
            if (puzzleOneSucEffObj)
            {
                puzzleOneSucEffObj.transform.position = pos;
                puzzleOneSucEffObj.SetActive(false);
                puzzleOneSucEffObj.SetActive(true);
            }
            else
            {
                GenerateEffect("puzzle_complete_new", GetEffAbName("puzzle_complete_new"), (obj) =>
                {
                    puzzleOneSucEffObj = obj;
                    puzzleOneSucEffObj.transform.position = pos;
                    puzzleOneSucEffObj.transform.SetParent(Transform);
                });
            }
        }
        /// <summary>
        /// Bundle names are the prefix plus the effect name, so "puzzle_stars" gives
        /// "maps_tropic01_effect_puzzle_stars".
        /// </summary>
        public string GetEffAbName(string name)
        {
            return "maps_tropic01_effect_" + name;
        }
        /// <summary>
        /// Loads effectName.prefab from effAbName and hands a new instance to callbackFun; nothing
        /// happens if the asset comes back null.
        /// </summary>
        void GenerateEffect(string effectName, string effAbName, Action<GameObject> callbackFun)
        {
            string prefabName = effectName + ".prefab";
            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();

            resMgr.LoadAssetAsync<GameObject>(prefabName, effAbName, (tempPrefab) =>
            {
                if (tempPrefab == null)
                {
                    return;
                }
                GameObject effect = GameObject.Instantiate(tempPrefab);
                if (callbackFun != null)
                {
                    callbackFun.Invoke(effect);
                }

            });
        }

		/// <summary>
		/// Cancels a pending name timer so two names do not overlap. In CN it plays
		/// GetNameVoice(id, false) and then, after that clip's length, GetNameVoice(id, true);
		/// other languages play one clip.
		/// </summary>
		public void PlayNameAudio(int id, AudioSource m_audioSource)
        {
            if (m_nameTimerId != 0)
                TimerHeap.DelTimer(m_nameTimerId);
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                string fishAudioName = CreatureParse.GetNameVoice(id, false);
                string fishAbName = CreatureParse.GetNameVoiceAB(id, false);
                PlaySoundCb(fishAudioName, fishAbName, m_audioSource, (len) =>
                {
                    var time = (uint)(len * 1000);
                    m_nameTimerId = TimerHeap.AddTimer(time, 0, () =>
                    {
                        fishAudioName = CreatureParse.GetNameVoice(id, true);
                        fishAbName = CreatureParse.GetNameVoiceAB(id, true);
                        PlaySound(fishAudioName, fishAbName, m_audioSource);
                    });

                });
            }
            else
            {
                string fishAudioName = CreatureParse.GetNameVoice(id);
                string fishAbName = CreatureParse.GetNameVoiceAB(id);
                PlaySound(fishAudioName, fishAbName, m_audioSource);
            }

        }

		/// <summary>
		/// Sends the sound through the PlayLogicSound event instead of playing it here; an empty
		/// asset name sends nothing.
		/// </summary>
		public void PlaySound(string audioName, string abName, AudioSource audioSource, AssetSuffixEnum suffix = AssetSuffixEnum.ogg)
        {
            string assetName = Common.Utils.GetAssetName(audioName, suffix);
            if (!string.IsNullOrEmpty(assetName))
            {
                Core.EventDispatcher.TriggerEvent<string, string, AudioSource>("SettingEvent.PlayLogicSound", assetName, abName, audioSource);
            }
        }

		/// <summary>
		/// Loads the clip and plays it directly on audioSource, once and at full volume, then
		/// reports its length in seconds. If the clip is missing, only an error is logged and cb is
		/// not called, so timers chained on it never start.
		/// </summary>
		public void PlaySoundCb(string audioName, string abName, AudioSource audioSource, Action<float> cb)
        {
            string assetName = Common.Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);

            ResourceManagerNew resMgr = Core.TSingleton<ResourceManagerNew>.GetInstance();

            resMgr.LoadAssetAsync<AudioClip>(assetName, abName, (clip) =>
            {
                if (clip != null)
                {
                    audioSource.clip = clip;
                    audioSource.volume = 1;
                    audioSource.loop = false;
                    audioSource.Play();
                    cb?.Invoke(clip.length);
                }
                else
                {
                    Debug.LogError("音频找不到错误！" + assetName + " -- Ab包名:" + abName);
                }

            });
        }

        public void PlayModuleAudio(PuzzleAudioBox audioId, string suffix = ".ogg")
        {
            // The enum value is used as the audio table id.
            AudioFilesBean audioFilesBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById((int)audioId);
            string name = audioFilesBean.AudioName + suffix;
            if (!string.IsNullOrEmpty(name))
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", name, audioFilesBean.AbName);
            }
        }

        #endregion

        /// <summary>
        /// Builds one list item per slot from the template. Slots are drawn at random from tempList
        /// without replacement, so each slot's sprite appears once, in shuffled order. Each item's
        /// handlers capture that iteration's pieceIndex and chooseIndex, and the key dictionaries
        /// are rebuilt with list slot i as the key. The content stays hidden until the name intro
        /// ends.
        /// </summary>
        void LoadPuzzlePiecesImg(int index)
        {
            List<Image> tempList = new List<Image>();
            tempList.AddRange(puzzlePrefabPiecesList);
            int prefabPieceImgNum = puzzlePrefabPiecesList.Count;

            m_tvUiSelectDic.Clear();
            m_tvPieceIndexDic.Clear();
            for (int i = 0; i < prefabPieceImgNum; i++)
            {
                GameObject go = GameObject.Instantiate(puzzleItem);
                choosePiecesList.Add(go);

                Image img = GetPieceImage(go.transform);

                int tempIndex = UnityEngine.Random.Range(0, tempList.Count);
                var pieceImg = tempList[tempIndex];
                tempList.RemoveAt(tempIndex);

                img.sprite = pieceImg.sprite;

                go.gameObject.transform.SetParent(scrollContent);
                go.gameObject.SetActive(true);
                go.gameObject.name = pieceImg.sprite.name;
                go.transform.localScale = Vector3.one;
                SetAspect(img);

                var rt = go.GetComponent<RectTransform>();

                // 已经选择过的碎片就不要在进行判断 所以存一下类表里的索引
                var pieceIndex = GetPieceIndexByImage(pieceImg);
                var chooseIndex = i;

                // The item template must contain a "Select" child, or this line throws.
                m_tvUiSelectDic[i] = go.transform.Find("Select").gameObject;
                m_tvPieceIndexDic[i] = pieceIndex;

                EventTriggerListener.Get(img.gameObject).onDrag = ((data) =>
                {
                    OnDragPuzzle(data, img.rectTransform, pieceIndex);
                });

                EventTriggerListener.Get(img.gameObject).onEndDrag = ((data) =>
                {
                    OnEndDragPuzzle(data, img.rectTransform, pieceIndex);
                });

                EventTriggerListener.Get(img.gameObject).onBeginDrag = ((data) =>
                {
                    OnBeginDragPuzzle(data, img.rectTransform, pieceIndex, chooseIndex);
                });

                EventTriggerListener.Get(img.gameObject).onDown = ((data) =>
                {
                    OnClickDownPuzzle(data, img.rectTransform, pieceIndex);
                });
            }

            scrollContent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Matches by reference; an image not found in the list is logged and 0 is returned, which
        /// points at slot 0.
        /// </summary>
        int GetPieceIndexByImage(Image img)
        {
            for (int i = 0; i < puzzlePrefabPiecesList.Count; i++)
            {
                if (img == puzzlePrefabPiecesList[i])
                {
                    return i;
                }
            }

            Debug.Log("没找到图片:" + img.sprite.name);
            return 0;
        }

        /// <summary>
        /// Compares the image's own GameObject with the list item roots; returns 0 when none
        /// matches.
        /// </summary>
        int GetChoosePieceIndexByImage(Image img)
        {
            for (int i = 0; i < choosePiecesList.Count; i++)
            {
                if (img.gameObject == choosePiecesList[i])
                {
                    return i;
                }
            }

            Debug.Log("没找到选择的图片:" + img.sprite.name);
            return 0;
        }

        /// <summary>
        /// A list item's piece image sits at "GameObject/Image"; null is returned if that path is
        /// absent.
        /// </summary>
        Image GetPieceImage(Transform rt)
        {
            var tempPieceImgParent = rt.Find("GameObject/Image");
            if (tempPieceImgParent != null)
            {
                return tempPieceImgParent.GetComponent<Image>();
            }
            return null;
        }

        /// <summary>
        /// 保持碎片小图片的原始尺寸
        /// </summary>
        void SetAspect(Image img)
        {
            // Adds an AspectRatioFitter if missing and sets FitInParent with the sprite's width /
            // height; 200 × 100 gives 2, so the piece fits its list slot without stretching.
            // SetNativeSize sets the starting size, and the fitter then sizes it within the
            // parent.
            AspectRatioFitter aspectRatioFitter = img.gameObject.GetComponent<AspectRatioFitter>();
            if (aspectRatioFitter == null)
            {
                aspectRatioFitter = img.gameObject.AddComponent<AspectRatioFitter>();
            }
            Sprite tempSprite = img.sprite;
            aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
            aspectRatioFitter.aspectRatio = tempSprite.rect.width / tempSprite.rect.height;

            img.SetNativeSize();
            img.transform.localScale = Vector3.one;
        }
        /// <summary>
        /// Requests the next game with false without completing any puzzle; Show hides this button.
        /// </summary>
        private void OnClickSkipBtn()
        {
            EventDispatcher.TriggerEvent<PanelType, bool>(PracticeMainEventType.TopicNotficNextGame, PanelType.PuzzlePanel, false);
        }
    }
}
