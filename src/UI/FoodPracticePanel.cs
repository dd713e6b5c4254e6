/*
 * Runs one food-word practice round as a horizontal strip of practice items, each a 1920-unit
 * page. Show builds the strip from the word_ball row chosen by the id passed in. Each
 * ChooseCorrect event either keeps the player on the current page after a wrong pick, or scrolls
 * the strip one page left after a correct one; after the last page it hands the score to the
 * practice proxy. Title-panel events trigger card flips and the first move. TV key events move a
 * highlight among the current page's three cards, and m_tvUiSelectDic and m_iSelectUIidx are
 * shared by key handling, the wrong-answer coroutine and page changes. Init must run before Show,
 * because Show relies on the transforms, rate and offset that Init sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = System.Random;

namespace UI
{
    public class FoodPracticePanel : UIBase
    {

        #region 系统函数

        public FoodPracticePanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_foodpracticepanel";
            AssetName = "FoodPracticePanel.prefab";
            HideNeedDestory = true;
        }
        
        

        public override void Init(GameObject go)
        {
            base.Init(go);
            
            m_ball = Transform.Find("ball");
            m_paths = Transform.Find("centerPart/paths");
            m_itemRoot = Transform.Find("centerPart");
            m_practiceItem = Transform.Find("centerPart/item").gameObject;
            m_backBtn = Transform.Find("backBtn");
            m_backBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickBack);
            m_practiceItem.SetActive(false);
            
            totalPage = Transform.Find("total").GetComponent<Text>();
            curentPage = Transform.Find("current").GetComponent<Text>();
            m_skipBtn = Transform.Find("SkipBtn").GetComponent<UnityEngine.UI.Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);
            
            allCount = 0;
            correctCount = 0;
            
            // Layouts are built for a 1920-wide, 1.77 (16:9) screen. A narrower screen shrinks the
            // item root, e.g. 4:3 gives 1.333 / 1.77 ≈ 0.753. A wider screen keeps scale 1 and
            // shifts content instead.
            float rate_ = (float)Screen.width / Screen.height;
            if (rate_ < 1.77f)
            {
                rate = rate_ / 1.77f;
                m_itemRoot.localScale = new Vector3(rate,rate,1f);
            }
            else
            {
                // Half of the extra design width. For a 2.0 ratio: 1920 * 2.0 / 1.77 ≈ 2169.5,
                // minus 1920 = 249.5, halved ≈ 124.7 units added to every page position.
                offset = (1920f * rate_ / 1.77f - 1920f) /2;
            }
            
            OceanWorldManager.GetInstance().ShowOceanCamera(false);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // data.data must hold a boxed int at index 0 and a boxed bool at index 1; an unboxing
            // cast of any other type throws.
            practiceId = (int)data.data[0];
            m_IsClickOnMain = (bool) data.data[1];
            m_skipBtn.gameObject.SetActive(false);
            startTime = Time.realtimeSinceStartup;

            SetPracticeList();
            
            String name_ = Common.Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140013).AudioName,AssetSuffixEnum.ogg);
            String bundleName_ = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140013).AbName;
            Core.EventDispatcher.TriggerEvent("SettingEvent.PlayMusic", name_, bundleName_);

            // Reads card 3 of the first item, so it must come after SetPracticeList has filled
            // itemList.
            PracticeTitleAppearPanel.flyPos = itemList[0].cards[3].position;
            
            
        }

        private void OnClickBack()
        {
            AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            Core.EventDispatcher.TriggerEvent("SettingEvent.PlayUISound",bean.AudioName + ".ogg",bean.AbName);
            // A second back press within 2.5 seconds of the last one leaves for TopicMainPanel.
            // Otherwise the press only records its time and wiggles the button.
            if (Time.time - clickTime < 2.5f)
            {
                UIData data = new UIData();
                
                data.needHidePanelList.Add(PanelType.FoodPracticePanel);
                Core.EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.TopicMainPanel, data);
                return;
            }
            

            clickTime = Time.time;
            // The three rotations overlap on one transform: to -90 over 1s, to -45 starting at
            // 0.8s, then back to 0 starting at 1.6s. Only the last tween decides the final angle.
            Tween tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, -90f), 1, RotateMode.Fast).SetEase(Ease.OutBack);
            tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, -45f), 0.8f, RotateMode.Fast).SetDelay(0.8f).SetEase(Ease.OutQuad);
            tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, 0), 0.8f, RotateMode.Fast).SetDelay(1.4f+0.2f).SetEase(Ease.OutQuad);

            
        }

        private void SetPracticeList()
        {
            itemList = new List<PracticeItem>();
            int itemIndex = 0;

            #region 左右加载一个空物体占位

            // On screens wider than 16:9, an empty item fills the gap left of the first page, and
            // paths is shifted by the same offset as the pages.
            if ((float)Screen.width / Screen.height > 1.77f)
            {
                GameObject fillItem = GameObject.Instantiate(m_practiceItem);
                fillItem.SetActive(true);
                fillItem.transform.SetParent(m_itemRoot);
                fillItem.transform.localPosition = new Vector3(offset - 960, 0, 0);
                fillItem.transform.localScale = Vector3.one;
                m_paths.localPosition += new Vector3(offset, 0, 0);
            }

            #endregion
            
            

            word_ballBean data = ExcelParser.DataMgrBase<word_ballMgr>.instance.GetDataById(practiceId);
            // Fisher-Yates shuffle of 1..6. indexList ends up as a random permutation that is
            // handed out two values per item.
            int[] randomNum = new int[6] {1, 2, 3, 4, 5, 6};
            Random rand = new Random();
            List<int> indexList = new List<int>();
            for (int i = 0; i < 6; i++)
            {
                int index = rand.Next(i,6);
                int temp = randomNum[index];
                randomNum[index] = randomNum[i];
                randomNum[i] = temp;
                indexList.Add(temp);
            }
            int curIndex = 0;
            // Two items per data.Times. With Times = 3, items 0–2 get index pairs 0–1, 2–3 and
            // 4–5. At i = 3, curIndex resets to 3 - 3 = 0, so items 3–5 reuse the same pairs with
            // isFront true.
            for (int i = 0; i < data.Times * 2; i++)
            {
                
                GameObject itemObj = GameObject.Instantiate(m_practiceItem);
                itemObj.SetActive(true);
                itemObj.transform.SetParent(m_itemRoot);
                // Page i is centred at 960 + 1920 * i plus the wide-screen offset, so each correct
                // answer scrolls by exactly one page.
                itemObj.transform.localPosition = new Vector3(960 + 1920 * itemIndex + offset, 0, 0);
                itemObj.transform.localScale = Vector3.one;
                PracticeItem item = itemObj.GetComponent<PracticeItem>();
                
                bool isFront = i > 2;
                curIndex = isFront ? itemIndex - data.Times : curIndex;
                item.SetPracticeItem(data,m_ball,m_paths,indexList.GetRange(curIndex*2,2),isFront);
                
                itemList.Add(item);
                itemIndex++;
                curIndex++;
            }
            
            

            #region 左右加载一个空物体占位

            if ((float)Screen.width / Screen.height > 1.77f)
            {
                GameObject fillItem = GameObject.Instantiate(m_practiceItem);
                fillItem.SetActive(true);
                fillItem.transform.SetParent(m_itemRoot);
                fillItem.transform.localPosition = new Vector3(960 + 1920 * itemIndex, 0, 0);
                fillItem.transform.localScale = Vector3.one;
            }

            #endregion
            
            m_ball.SetParent(m_itemRoot);
            m_ball.localScale = Vector3.one;
            // The ball is reparented under the scrolling root and parked far below the visible
            // area.
            m_ball.localPosition = new Vector3(0, -2000, 0);
            currentItemIndex = 0;
            // The total counts only real items; the fillers are not in itemList.
            totalPage.text = "/" + itemList.Count;
            curentPage.text = "1";
            
            _SetSelectObjList(0);
        }

        public override void Destroy()
        {
            Core.TSingletonM<Main>.GetInstance().StopCoroutine(_DealSelectWrong());
            itemList.Clear();
            m_guideTimerImg = null;
            base.Destroy();
        }

        #endregion
        
        #region 事件

        public override void AddNotify()
        {
            // Each listener added here must be removed in RemoveNotify with the same handler and
            // type argument, or it keeps firing after the panel is gone.
            Core.EventDispatcher.AddEventListener<bool>("ChooseCorrect", ChooseCorrect);
            Core.EventDispatcher.AddEventListener("PracticeMainPanel.PracticeTitleAppearPanel",OnPracticeTitleAppearPanelOver);
            Core.EventDispatcher.AddEventListener("PracticeMainPanel.PracticeTitleEffectlOver",PracticeTitleEffectlOver);
            
            Core.EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            
            base.AddNotify();
        }


        private void OnHandleGuideEvent()
        {
        }


        private void OnHandleGuideEventOver()
        {
            // Runs at most once per guide. The flag is cleared first, so later correct answers
            // skip the guide teardown.
            if (m_bNeedGuide)
            {
                m_bNeedGuide = false;
                Core.EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", proxy.GuideEventType.GUIDE_FOOD_PRACTICE);
                Transform mask = Transform.Find("GuideMask");
                if (mask != null)
                {
                    m_guideTimerImg[0] = mask.transform.Find("1");
                    m_guideTimerImg[1] = mask.transform.Find("2");
                    m_guideTimerImg[2] = mask.transform.Find("3");
                    m_guideTimerIndex = 3;
                    // First tick after 4s, then every 1s. Index 3 shows image "3", then "2", then
                    // "1". On the fourth tick no image is shown, the index drops to -1, and the
                    // timer is deleted and the mask hidden.
                    m_guideTimerID = Core.TimerHeap.AddTimer(4000, 1000, () =>
                    {
                        for(int i = 0 ; i < m_guideTimerImg.Length; i ++)
                        {
                            m_guideTimerImg[i].gameObject.SetActive(false);
                            if(i + 1 == m_guideTimerIndex)
                            {
                                m_guideTimerImg[i].gameObject.SetActive(true);
                            }
                        }
                        m_guideTimerIndex --;
                        if(m_guideTimerIndex < 0)
                        {
                            if(m_guideTimerID != 0)
                            {
                                Core.TimerHeap.DelTimer(m_guideTimerID);
                                m_guideTimerID = 0;
                            }
                            m_bNeedGuide = false;
                            mask.gameObject.SetActive(false);
                        }

                    });
                }

                if (m_guideTargetObj != null)
                {
                    // Undoes the guide highlight: stops the finger tween, drops the Canvas sorting
                    // override and hides the finger.
                    m_guideTweener.Pause();
                    var objShow = m_guideTargetObj.GetComponent<Canvas>();
                    if (objShow != null)
                        objShow.overrideSorting = false;

                    Transform child = m_guideTargetObj.transform.Find("finger_click");
                    if (child != null)
                        child.gameObject.SetActive(false);

                }
            }
        }

        public override void RemoveNotify()
        {
            Core.EventDispatcher.RemoveEventListener<bool>("ChooseCorrect", ChooseCorrect);
            Core.EventDispatcher.RemoveEventListener("PracticeMainPanel.PracticeTitleAppearPanel",OnPracticeTitleAppearPanelOver);
            Core.EventDispatcher.RemoveEventListener("PracticeMainPanel.PracticeTitleEffectlOver",PracticeTitleEffectlOver);
            Core.EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            base.RemoveNotify();
        }
        
        #endregion

        #region TV 按键

        private void TvInputKeyUp(int keyCode)
        {
            #region TV

            // Keys are ignored unless the UI manager reports this panel as the top TV panel.
            if (Core.TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.FoodPracticePanel)
            {
                return;
            }

            // Keys 23 and 66 confirm the highlighted card. Nothing happens once all items are
            // answered, or while the item refuses key input.
            if (keyCode == 23 || keyCode == 66)
            {
                if (currentItemIndex >= itemList.Count)
                {
                    return;
                }
                PracticeItem item_ = itemList[currentItemIndex];
                if (!item_.IfCanOprKeyForTv())
                {
                    return;
                }

                // Passing -1 hides every highlight before the click, since no key matches -1.
                _SetUIButtonSelect(-1);
                item_.OnClickCard(m_iSelectUIidx);
            }
            else if (keyCode == 4)
            {
                OnClickBack();
            }
            else if (keyCode == 19)
            {
                // Key 19 moves the highlight to the nearest lower index whose entry is not null.
                // Null entries are cards already rejected by _DealSelectWrong. If none is found,
                // the selection stays where it was.
                if (m_iSelectUIidx > 0)
                {
                    for (int i=m_iSelectUIidx - 1; i >= 0; i--)
                    {
                        if (m_tvUiSelectDic[i] == null)
                        {
                            continue;
                        }
                        m_iSelectUIidx = i;
                        break;
                    }
                }
                
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 20)
            {
                // Key 20 does the same search toward higher indices.
                if (m_iSelectUIidx < (m_tvUiSelectDic.Count - 1))
                {
                    for (int i=m_iSelectUIidx + 1; i < m_tvUiSelectDic.Count; i++)
                    {
                        if (m_tvUiSelectDic[i] == null)
                        {
                            continue;
                        }
                        m_iSelectUIidx = i;
                        break;
                    }
                }
                
                _SetUIButtonSelect(m_iSelectUIidx);
            }

            #endregion
        }

        /// <summary>
        /// Shows the highlight whose key equals key and hides the rest. Null entries are skipped,
        /// so rejected cards stay hidden.
        /// </summary>
        private void _SetUIButtonSelect(int key)
        {
            #region TV

            foreach (var idx_ in m_tvUiSelectDic.Keys)
            {
                if (m_tvUiSelectDic[idx_] == null)
                {
                    continue;
                }

                if (idx_ == key)
                {
                    m_tvUiSelectDic[idx_].SetActive(true);
                }
                else
                {
                    m_tvUiSelectDic[idx_].SetActive(false);
                }
            }
            

            #endregion
        }

        /// <summary>
        /// Rebinds the three highlight slots (0, 1, 2) to the cards of item idx and highlights the
        /// first one. It must run whenever the visible item changes, or keys would act on the old
        /// page.
        /// </summary>
        private void _SetSelectObjList(int idx)
        {
            #region TV

            m_tvUiSelectDic.Clear();
            
            PracticeItem item_ = itemList[idx];
            m_tvUiSelectDic[0] = item_.transform.Find("card/Select").gameObject;
            m_tvUiSelectDic[1] = item_.transform.Find("card (2)/Select").gameObject;
            m_tvUiSelectDic[2] = item_.transform.Find("card (3)/Select").gameObject;

            m_iSelectUIidx = 0;
            _SetUIButtonSelect(0);
            #endregion
        }

        #endregion


        #region 逻辑功能函数

        /// <summary>
        /// 错误协程
        /// </summary>
        /// <returns></returns>
        private IEnumerator _DealSelectWrong()
        {

            #region TV

            // The wrongly picked card's slot is nulled so that up/down navigation and later
            // highlighting skip it for the rest of this item.
            m_tvUiSelectDic[m_iSelectUIidx].SetActive(false);
            m_tvUiSelectDic[m_iSelectUIidx] = null;

            yield return new WaitForSeconds(1.5f);

            // After the 1.5s pause, the highlight moves to the first remaining non-null slot the
            // dictionary enumerates.
            foreach (var idx in m_tvUiSelectDic.Keys)
            {
                if (m_tvUiSelectDic[idx] == null)
                {
                    continue;
                }

                m_iSelectUIidx = idx;
                _SetUIButtonSelect(idx);
                break;
            }

            #endregion
        }


        private void PracticeTitleEffectlOver()
        {
            // Flips the cards of the item currently in view when the title effect ends.
            itemList[currentItemIndex].TurnOverCard();
        }

        private void OnPracticeTitleAppearPanelOver()
        {
            // At the halfway item the title panel only re-announces the word, so the start
            // movement is not replayed.
            if (currentItemIndex == itemList.Count / 2)
            {
                return;
            }
            itemList[0].PlayStartMove();
            OnHandleGuideEvent();
        }

        private void ChooseCorrect(bool isCorrect)
        {
            // allCount counts every pick, including wrong ones. Both counts go to the reward call
            // at the end.
            allCount++;
            if (isCorrect)
            {
                OnHandleGuideEventOver();
                correctCount++;
            }
            else
            {
                // A wrong pick does not advance currentItemIndex; the player stays on the same
                // item. The coroutine runs on the Main singleton.
                Core.TSingletonM<Main>.GetInstance().StartCoroutine(_DealSelectWrong());
                return;
            }
            
            currentItemIndex++;
            if (currentItemIndex == itemList.Count)
            {
                // Stops the back button from taking raycasts during the 5-second wait and the
                // reward flow.
                m_backBtn.GetComponent<Image>().raycastTarget = false;
                
                
                // After 5s the proxy plays the reward effect with the counts. Its gotoNext
                // callback announces the next game with true, whereas the skip button sends false.
                Core.TimerHeap.AddTimer(5000, 0, () =>
                {
                    proxy.PracticeMainProxy proxy_ =
                        Core.TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.PracticeMainProxy>();

                    Action gotoNext = () =>
                    {
                        Core.EventDispatcher.TriggerEvent("PracticeMainEventType.TopicNotficNextGame",PanelType.FoodPracticePanel,true);
                    };
                    
                    proxy_.AutoRewardEffectJumpNext(gotoNext, false,correctCount,allCount);
                });
                return;
            }

            // Reaching the second half (e.g. item 3 of 6) replays the title after 2s with the
            // second answer word.
            if (currentItemIndex == itemList.Count / 2)
            {
                Core.TimerHeap.AddTimer(2000, 0, () =>
                {
                    word_ballBean data_ = ExcelParser.DataMgrBase<word_ballMgr>.instance.GetDataById(practiceId);
                    PracticeTitleAppearPanel.PlayTitleAppear(data_.WordAnswer2);
                });
            }
           
            
            Tweener tween = null;
            // Both branches scroll the root left by one page scaled by rate, over 2s, after a 2s
            // delay.
            if (currentItemIndex == 1)
            {
                tween = m_itemRoot.DOBlendableLocalMoveBy(new Vector3(-1920 * rate, 0, 0), 2);
            }
            else
                tween = m_itemRoot.DOBlendableLocalMoveBy(new Vector3(-1920 * rate, 0, 0), 2);
            tween.SetDelay(2);
            
            // Runs after the scroll finishes. The page label shows currentItemIndex + 1 (index 1
            // shows "2"); then the new item's cards flip and the TV highlights are rebound to it.
            tween.onComplete = () =>
            {
                curentPage.text = (currentItemIndex + 1).ToString();
                if (currentItemIndex == itemList.Count)
                {
                    return;
                }
                itemList[currentItemIndex].TurnOverCard();
                _SetSelectObjList(currentItemIndex);
            };
            
            // paths is a child of the root, whose scale is rate. Moving it +1920 in root space
            // cancels the root's -1920 * rate move, so paths ends where it was on screen. It jumps
            // right now and returns as the delayed scroll plays.
            m_paths.localPosition += new Vector3(1920, 0, 0);
        }
        #endregion

        #region 跳过按钮

        private void OnClickSkipBtn()
        {
            Core.EventDispatcher.TriggerEvent("PracticeMainEventType.TopicNotficNextGame",PanelType.FoodPracticePanel,false);
        }

        #endregion
        
        #region 数据
        
        /// <summary>
        /// Scale applied to the item root: 1 unless the screen is narrower than 1.77, in which case
        /// it is ratio / 1.77.
        /// </summary>
        private float rate = 1;
        /// <summary>
        /// Horizontal shift for screens wider than 1.77; 0 otherwise.
        /// </summary>
        private float offset = 0;

        private Transform m_ball;
        private Transform m_itemRoot;
        private Transform m_paths;
        private GameObject m_practiceItem;
        private Transform m_backBtn;
        
        private bool isPlaying = false;

        private int practiceId;
        

        private bool m_IsClickOnMain  = false;
        
        
        
        private List<PracticeItem> itemList;
        private int currentItemIndex;
        private float clickTime; //上次按返回键的时间

        private int allCount;
        private int correctCount;

        private float startTime; //该界面开始浏览的时间


        #region 引导

        private GameObject m_guideTargetObj;
        private DG.Tweening.Tweener m_guideTweener;
        private bool m_bNeedGuide;
        /// <summary>
        /// 0 means no countdown timer is running; a non-zero value is deleted once the countdown
        /// ends.
        /// </summary>
        private uint m_guideTimerID = 0;
        private int m_guideTimerIndex = 0;
        private Transform[] m_guideTimerImg = new Transform[3];

        #endregion
        
        private Text curentPage;
        private Text totalPage;
        private UnityEngine.UI.Button m_skipBtn;

        #endregion
        
        #region Tv

        
        /// <summary>
        /// Slot 0–2 maps to the highlight object of one of the current item's three cards. A null
        /// value marks a card already picked wrongly on this item.
        /// </summary>
        private Dictionary<int, GameObject> m_tvUiSelectDic = new Dictionary<int, GameObject>();
        private int m_iSelectUIidx = 0;
        #endregion
    }
}
