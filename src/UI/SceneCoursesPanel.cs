/*
 * Runs a picture-book lesson for one topic. Show collects the topic's word rows and builds a
 * two-page spread in the BookPro book for each change of picture, plus a scrolling strip with one
 * text per word after the first. NextWord and LastWord are the only places that move
 * currentWordIndex: they are reached from the arrow buttons, swipes, TV keys and PlayWordSounds'
 * auto-advance timers, and each one either flips the book or scrolls the strip and then restarts
 * narration. The narration, its timers and the book's dragging/tweening flags are shared state
 * that every navigation path checks or resets. The last word, or the skip button, raises
 * TopicNotficNextGame to hand control onward.
 */
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ResourceLoader;
using System;
using System.Collections.Generic;
using ExcelParser;
using Common;

namespace UI
{
    public class SceneCoursesPanel : UIBase
    {
        BookPro book;
        Transform pageRoot;
        GameObject pageItem;
        Transform desRoot;
        /// <summary>
        /// Time of the last single press on the back button, used to detect a second press within
        /// 2.5 seconds.
        /// </summary>
        float clickTime = 0;

        Transform m_backBtn;
        List<EnglishtopicBean> dataList;
        ScrollRect scrollRect;
        /// <summary>
        /// Strip position recorded when a strip drag begins, compared in ScrollEndDrag to tell the
        /// drag's direction.
        /// </summary>
        float scrollPosition;
        /// <summary>
        /// Index of the last word (dataList.Count - 1), stored as a float so the strip-position
        /// divisions below are floating-point; for 5 words it is 4.
        /// </summary>
        float scrollItemCount;
        /// <summary>
        /// Position in dataList of the word now shown and spoken; 0 is the topic title.
        /// </summary>
        int currentWordIndex;
        int currentPageIndex;
        /// <summary>
        /// Text components on the book pages for every word after the first; they are shown only
        /// while a page turns and hidden again by PageUpdate.
        /// </summary>
        List<Text> wordList;
        AudioSource m_audioSource;
        /// <summary>
        /// Handle of the pending narration timer, or 0 when none is pending; each new timer
        /// replaces it after the old one is deleted.
        /// </summary>
        uint m_SpeakTimer;
        Button m_skipBtn;
        float dragStartPosX;

        Transform leftBtn;
        Transform rightBtn;
        List<Transform> pageList;

        /// <summary>
        /// Highlight shown on the skip button while TV focus is on it.
        /// </summary>
        GameObject m_tvSkipImageSelect;
        /// <summary>
        /// Arrow highlights in a fixed order: index 0 is the left button and index 1 the right,
        /// matching m_iSelectUIidx.
        /// </summary>
        List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        /// <summary>
        /// TV focus among the arrows: 0 means left, 1 means right; kept while focus sits on the
        /// skip button so Down can restore it.
        /// </summary>
        int m_iSelectUIidx = 0;
        bool m_bSelectSkip = false;
        int id;
        bool m_IsClickOnMain;

        public SceneCoursesPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_scenecoursespanel";
            AssetName = "SceneCoursesPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            wordList = new List<Text>();
            Transform content = Transform.Find("content");
            book = content.Find("BookPro").GetComponent<BookPro>();
            pageRoot = content.Find("BookPro");
            pageItem = content.Find("pageItem").gameObject;
            desRoot = content.Find("Scroll View/Viewport/Content");
            m_backBtn = Transform.Find("backBtn");
            // The arrow listeners below ignore presses while the book is being dragged or is
            // animating a flip, so a turn cannot start mid-animation.
            m_backBtn.GetComponent<Button>().onClick.AddListener(new UnityAction(OnClickBack));

            Transform rightBtn = content.Find("RightBtn");
            Transform leftBtn = content.Find("LeftBtn");

            rightBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (book.pageDragging || book.tweening) return;
                NextWord();
            });

            leftBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (book.pageDragging || book.tweening) return;
                LastWord();
            });
            // Re-found and stored in the fields because the locals above hide the fields of the
            // same name.
            this.leftBtn = content.Find("LeftBtn");
            this.rightBtn = content.Find("RightBtn");
            this.scrollRect = content.Find("Scroll View").GetComponent<ScrollRect>();
            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;
            m_SpeakTimer = 0;
            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);

            // The order of these two Adds sets the highlight indices used by _SetButtonSelect.
            m_tvButtonSelectList.Add(content.Find("LeftBtn/Select").gameObject);
            m_tvButtonSelectList.Add(content.Find("RightBtn/Select").gameObject);
            m_tvSkipImageSelect = Transform.Find("SkipBtn/Select").gameObject;
        }

        void ScrollBeginDrag(PointerEventData eventData)
        {
            scrollPosition = scrollRect.horizontalNormalizedPosition;
        }

        /// <summary>
        /// Snaps the strip to a word boundary after a drag. The drag direction picks rounding up or
        /// down: with scrollItemCount 4, a forward drag ending at 0.3 gives offset int(1.2)+1 = 2
        /// and snaps to 0.5, while a backward drag to 0.3 gives 1 and snaps to 0.25.
        /// </summary>
        void ScrollEndDrag(PointerEventData eventData)
        {
            float position;
            float offset;
            if (scrollRect.horizontalNormalizedPosition > scrollPosition)
            {
                offset = (int)(scrollRect.horizontalNormalizedPosition * scrollItemCount) + 1;
            }
            else
            {
                offset = (int)(scrollRect.horizontalNormalizedPosition * scrollItemCount);
            }

            // Leaves the strip where it is when rounding up lands past the end; a forward drag
            // ending at 1.0 with 4 items gives offset 5.
            if (offset >= scrollItemCount + 1)
            {
                return;
            }
            position = offset / scrollItemCount;
            scrollRect.DOHorizontalNormalizedPos(position, 0.5f);
        }

        /// <summary>
        /// Back needs two presses within 2.5 seconds. The second press opens TopicMainPanel and
        /// asks for this panel to be hidden; the first only records the time and wobbles the
        /// button.
        /// </summary>
        void OnClickBack()
        {
            if (book.pageDragging || book.tweening) return;
            PlayBtnAudio();
            if (Time.time - clickTime < 2.5f)
            {
                var data = new UIData();
                data.needHidePanelList.Add(PanelType.SceneCoursesPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicMainPanel, data);
            }
            else
            {
                clickTime = Time.time;
                // Three rotations on the same transform, started at 0, 0.8 and 1.6 seconds, swing
                // the button to -90, then -45, then back to 0 degrees; reusing t keeps no handle
                // to the earlier tweens.
                DG.Tweening.Tween t = m_backBtn.DOLocalRotate(new Vector3(0f, 0f, -90f), 1f).SetEase(Ease.OutBack);
                t = m_backBtn.DOLocalRotate(new Vector3(0f, 0f, -45f), 0.8f).SetDelay(0.8f).SetEase(Ease.OutQuad);
                t = m_backBtn.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.8f).SetDelay(1.6f).SetEase(Ease.OutQuad);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            // Each listener added here is removed in RemoveNotify with the same handler, so the
            // two lists must stay in step.
            EventDispatcher.AddEventListener("PageUpdate", PageUpdate);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("PageUpdate", PageUpdate);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// TV remote handling, applied only while UIManager reports this panel as the TV's top
        /// panel. Enter or center activates whatever holds focus, back acts like the back button,
        /// left and right move focus between visible arrows, and up and down move focus to and from
        /// the skip button.
        /// </summary>
        void TvInputKeyUp(int keyCode)
        {
            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.SceneCoursesPanel)
                return;
            if (keyCode == (int)TvKeyCode.keyEnter || keyCode == (int)TvKeyCode.keyCenter)
            {
                if (m_bSelectSkip)
                {
                    OnClickSkipBtn();
                }
                else if (m_iSelectUIidx == 0)
                {
                    if (book.pageDragging || book.tweening) return;
                    LastWord();
                }
                else if (m_iSelectUIidx == 1)
                {
                    if (book.pageDragging || book.tweening) return;
                    NextWord();
                }
            }
            else if (keyCode == (int)TvKeyCode.keyBack)
            {
                OnClickBack();
            }
            else if (keyCode == (int)TvKeyCode.keyLeft)//left
            {
                // While the skip button has focus, left and right do nothing; Down must be pressed
                // first.
                if (m_bSelectSkip)
                    return;
                if (leftBtn.gameObject.activeSelf)
                {
                    m_iSelectUIidx = 0;
                    _SetButtonSelect(0);
                }
            }
            else if (keyCode == (int)TvKeyCode.keyRight)//right
            {
                if (m_bSelectSkip)
                    return;
                if (rightBtn.gameObject.activeSelf)
                {
                    m_iSelectUIidx = 1;
                    _SetButtonSelect(1);
                }
            }
            else if (keyCode == (int)TvKeyCode.keyUp)//Up
            {
                if (m_skipBtn.gameObject.activeSelf && !m_bSelectSkip)
                {
                    m_bSelectSkip = true;
                    // Passing -1 matches no index, so both arrow highlights turn off while the
                    // skip highlight turns on.
                    _SetButtonSelect(-1);
                    m_tvSkipImageSelect.SetActive(true);
                }
            }
            else if (keyCode == (int)TvKeyCode.keyDown)//Down
            {
                if (m_skipBtn.gameObject.activeSelf && m_bSelectSkip)
                {
                    m_bSelectSkip = false;
                    // Focus returns to the arrow chosen before Up was pressed.
                    _SetButtonSelect(m_iSelectUIidx);
                    m_tvSkipImageSelect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Turns on only the highlight whose index equals idx; any value outside 0 and 1 hides
        /// both.
        /// </summary>
        void _SetButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Moves TV focus to the other arrow when the focused arrow has just been hidden, for
        /// example at word 0 where the left button is hidden, so Enter never targets an invisible
        /// button.
        /// </summary>
        void RefrushBtns()
        {
            if (!m_bSelectSkip)
            {
                if (!leftBtn.gameObject.activeSelf && m_iSelectUIidx == 0)
                {
                    m_iSelectUIidx = 1;
                    _SetButtonSelect(m_iSelectUIidx);
                }
                else if (!rightBtn.gameObject.activeSelf && m_iSelectUIidx == 1)
                {
                    m_iSelectUIidx = 0;
                    _SetButtonSelect(m_iSelectUIidx);
                }
            }
        }

        /// <summary>
        /// Handler for the PageUpdate event. It hides the page word texts that NextWord and
        /// LastWord show during a flip, and resets the strip and arrows from currentWordIndex: both
        /// the strip and the left arrow are hidden on the title, and the right arrow is hidden on
        /// the last word.
        /// </summary>
        void PageUpdate()
        {
            for (int i = 0; i < wordList.Count; i++)
            {
                wordList[i].gameObject.SetActive(false);
            }

            if (currentWordIndex != 0)
            {
                scrollRect.gameObject.SetActive(true);
                leftBtn.gameObject.SetActive(true);
            }
            else
            {
                scrollRect.gameObject.SetActive(false);
                leftBtn.gameObject.SetActive(false);
            }

            if (currentWordIndex == scrollItemCount)
            {
                rightBtn.gameObject.SetActive(false);
            }
            else
            {
                rightBtn.gameObject.SetActive(true);
            }
            RefrushBtns();
        }

        /// <summary>
        /// data.data must carry the topic id at index 0 and a bool at index 1; the casts throw if
        /// either is missing or of another type.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            dataList = new List<EnglishtopicBean>();
            pageList = new List<Transform>();
            id = (int)data.data[0];
            m_IsClickOnMain = (bool)data.data[1];
            m_skipBtn.gameObject.SetActive(false);
            EnglishtopicMgr dataMgr = EnglishtopicMgr.instance;

            // Reads rows by ids 1 through idDataDic.Count in order, keeping those of this topic,
            // so dataList follows id order.
            for (int i = 0; i < dataMgr.idDataDic.Count; i++)
            {
                EnglishtopicBean tmpBean = dataMgr.GetDataById(i + 1);
                if (tmpBean.TopicID == id)
                {
                    dataList.Add(tmpBean);
                }
            }

            var enPictue = string.Empty;
            int pageIndex = 0;
            // The title row is index 0 and the strip holds only the words after it, so the last
            // word index is Count - 1.
            scrollItemCount = dataList.Count - 1;
            scrollRect.gameObject.SetActive(false);
            for (int i = 0; i < dataList.Count; i++)
            {
                EnglishtopicBean tmpBean = dataList[i];
                // A new spread is built each time the picture name differs from the previous
                // row's. For rows A and B sharing picture P1 and row C with P2, A gets Page1/Page2
                // and C gets Page3/Page4, while B shares A's spread.
                if (!enPictue.Equals(tmpBean.EnPicture))
                {
                    enPictue = tmpBean.EnPicture;
                    // Two copies of the page template receive the same picture; they go to
                    // consecutive book pages named Page1, Page2 and so on, which must exist under
                    // BookPro.
                    var pageLeft = GameObject.Instantiate(pageItem).transform;
                    var pageRight = GameObject.Instantiate(pageItem).transform;
                    LoadImageTextrue(pageLeft.GetChild(0).GetComponent<Image>(), tmpBean);
                    LoadImageTextrue(pageRight.GetChild(0).GetComponent<Image>(), tmpBean);
                    pageIndex++;
                    var pageTrans1 = pageRoot.Find("Page" + pageIndex);
                    pageLeft.SetParent(pageTrans1);

                    pageIndex++;
                    var pageTrans2 = pageRoot.Find("Page" + pageIndex);
                    pageRight.SetParent(pageTrans2);

                    pageLeft.gameObject.SetActive(true);
                    pageRight.gameObject.SetActive(true);
                    pageLeft.transform.localScale = Vector3.one;
                    pageLeft.transform.localEulerAngles = Vector3.zero;
                    pageRight.transform.localScale = Vector3.one;
                    pageRight.transform.localEulerAngles = Vector3.zero;
                    // The left copy is shifted +480 and the right copy -480, mirroring each other
                    // on the two pages.
                    pageLeft.GetComponent<RectTransform>().anchoredPosition = new Vector2(480, 0);
                    pageRight.GetComponent<RectTransform>().anchoredPosition = new Vector2(-480, 0);
                    // Range with int arguments excludes 3, so one of the first three decoration
                    // children on the left page is turned on at random.
                    var index = UnityEngine.Random.Range(0, 3);
                    pageLeft.GetChild(1).GetChild(index).gameObject.SetActive(true);

                    // Swipes on either page end in OnEndDrag; the begin handlers record where the
                    // finger started.
                    EventTriggerListener.Get(pageTrans1.gameObject).onBeginDrag = OnBeginDragLeft;
                    EventTriggerListener.Get(pageTrans1.gameObject).onEndDrag = OnEndDrag;

                    EventTriggerListener.Get(pageTrans2.gameObject).onBeginDrag = OnBeginDragRight;
                    EventTriggerListener.Get(pageTrans2.gameObject).onEndDrag = OnEndDrag;

                    // Rows other than the first fill the body text, padded with spaces, and join
                    // wordList so page turns can show them.
                    if (i != 0)
                    {
                        var enText1 = pageLeft.Find("Text").GetComponent<Text>();
                        var enText2 = pageRight.Find("Text").GetComponent<Text>();

                        enText1.text = "      " + tmpBean.EnText + "      ";
                        enText2.text = "      " + tmpBean.EnText + "      ";
                        wordList.Add(enText1);
                        wordList.Add(enText2);
                    }
                    else
                    {
                        // The first row is the title: its text goes into the title labels and the
                        // decoration group is hidden until NextWord leaves the title.
                        var enText1 = pageLeft.Find("title").GetComponent<Text>();
                        enText1.gameObject.SetActive(true);
                        enText1.text = tmpBean.EnText;
                        var enText2 = pageRight.Find("title").GetComponent<Text>();
                        enText2.gameObject.SetActive(true);
                        enText2.text = tmpBean.EnText;
                        pageLeft.GetChild(1).gameObject.SetActive(false);
                        pageRight.GetChild(1).gameObject.SetActive(false);
                    }
                    pageList.Add(pageLeft);
                    pageList.Add(pageRight);
                }

                if (i != 0)
                {
                    // Strip entry i-1 shows row i, so desRoot needs at least Count-1 children;
                    // with 5 rows, children 0 to 3 hold rows 1 to 4.
                    var enText1 = desRoot.GetChild(i - 1).GetComponent<Text>();
                    enText1.gameObject.SetActive(true);
                    enText1.text = "      " + tmpBean.EnText + "      ";
                }
            }
            currentWordIndex = 0;
            currentPageIndex = 0;
            // Starts narration of the title; its timers then advance through the words on their
            // own.
            PlayWordSounds();
            this.leftBtn.gameObject.SetActive(false);
            m_iSelectUIidx = 1;
            _SetButtonSelect(1);
            m_tvSkipImageSelect.SetActive(false);
        }

        void OnBeginDragLeft(PointerEventData eventData)
        {
            dragStartPosX = eventData.position.x;
            if (Input.touches.Length > 1)
            {
                return;
            }
        }

        void OnBeginDragRight(PointerEventData eventData)
        {
            dragStartPosX = eventData.position.x;
            if (Input.touches.Length > 1)
            {
                return;
            }
        }

        /// <summary>
        /// Advances one word. When the next word has another picture, it jumps the strip to its new
        /// position, hides the strip and flips the page. Moving off the title reveals the strip and
        /// swaps the first spread's child 3 for its decorations. Otherwise the strip slides to the
        /// next entry. Narration then restarts and the arrows are refreshed.
        /// </summary>
        void NextWord()
        {
            if (currentWordIndex == scrollItemCount)
            {
                return;
            }

            // Strip entry k sits at (k-1)/(scrollItemCount-1), so the entry for word
            // currentWordIndex+1 is at currentWordIndex/(scrollItemCount-1); moving from word 2 to
            // 3 of 4 gives 2/3.
            var tmp = currentWordIndex / (scrollItemCount - 1);
            var pos = tmp;
            if (dataList[currentWordIndex].EnPicture != dataList[currentWordIndex + 1].EnPicture)
            {
                scrollRect.horizontalNormalizedPosition = pos;
                scrollRect.gameObject.SetActive(false);
                // Page texts are shown so the turning pages carry their words; PageUpdate hides
                // them again.
                for (int i = 0; i < wordList.Count; i++)
                {
                    wordList[i].gameObject.SetActive(true);
                }
                
                book.OnMouseDragRightPage();
                book.RightToLeft();
                Debug.LogError("NextWord");
            }
            else if (currentWordIndex == 0)
            {
                scrollRect.gameObject.SetActive(true);
                pageList[0].GetChild(1).gameObject.SetActive(true);
                pageList[1].GetChild(1).gameObject.SetActive(true);
                pageList[0].GetChild(3).gameObject.SetActive(false);
                pageList[1].GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                scrollRect.DOHorizontalNormalizedPos(pos, 0.5f);
            }
            currentWordIndex++;


            PlayWordSounds();
            if (currentWordIndex != 0)
            {
                leftBtn.gameObject.SetActive(true);
            }
            else
            {
                leftBtn.gameObject.SetActive(false);
            }

            if (currentWordIndex == scrollItemCount)
            {
                rightBtn.gameObject.SetActive(false);
            }
            else
            {
                rightBtn.gameObject.SetActive(true);
            }
            RefrushBtns();
        }

        /// <summary>
        /// Plays a topic-name voice clip and, once it has played its full length, advances to the
        /// next word; any pending narration timer is cancelled first.
        /// </summary>
        void PlayTopicSound(int id)
        {
            if (m_SpeakTimer != 0)
            {
                TimerHeap.DelTimer(m_SpeakTimer);
                m_SpeakTimer = 0;
            }
            var bean = TopiceName_enMgr.instance.GetDataById(id);
            ResourceManagerNew resourceManager = TSingleton<ResourceManagerNew>.GetInstance();
            resourceManager.LoadAssetAsync<AudioClip>(bean.Voice + ".ogg", bean.VoiceAbname, (clip) =>
            {
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1f;
                    m_audioSource.loop = false;
                    m_audioSource.Play();
                    // Clip length is in seconds and TimerHeap takes milliseconds, so a 1.5 s clip
                    // fires after 1500.
                    m_SpeakTimer = TimerHeap.AddTimer((uint)(clip.length * 1000), 0, () =>
                    {
                        NextWord();
                    });
                }
            });
        }

        public void PlayBtnAudio()
        {
            var audioBean = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioBean.AudioName + ".ogg", audioBean.AbName);
        }

        /// <summary>
        /// Goes back one word, mirroring NextWord. When the previous word has another picture, it
        /// flips the book back and lowers currentPageIndex; returning to the title hides the strip
        /// and decorations and shows child 3 again.
        /// </summary>
        void LastWord()
        {
            if (currentWordIndex == 0)
            {
                return;
            }
            // The target word is currentWordIndex-1, whose entry lies at
            // (target-1)/(scrollItemCount-1); from word 3 of 4 this gives 1/3.
            var tmp = (currentWordIndex - 2) / (scrollItemCount - 1);
            var pos = tmp;

            if (dataList[currentWordIndex].EnPicture != dataList[currentWordIndex - 1].EnPicture)
            {
                if (currentWordIndex != 0)
                {
                    scrollRect.horizontalNormalizedPosition = pos;
                }
                scrollRect.gameObject.SetActive(false);
                for (int i = 0; i < wordList.Count; i++)
                {
                    wordList[i].gameObject.SetActive(true);
                }

                book.OnMouseDragLeftPage();
                book.LeftToRight();
                currentPageIndex--;
            }
            else
            {
                if (currentWordIndex == 1)
                {
                    scrollRect.gameObject.SetActive(false);
                    pageList[0].GetChild(1).gameObject.SetActive(false);
                    pageList[1].GetChild(1).gameObject.SetActive(false);
                    pageList[0].GetChild(3).gameObject.SetActive(true);
                    pageList[1].GetChild(3).gameObject.SetActive(true);
                }
                scrollRect.DOHorizontalNormalizedPos(pos, 0.5f);
            }
            currentWordIndex--;

            PlayWordSounds();
            if (currentWordIndex != 0)
            {
                leftBtn.gameObject.SetActive(true);
            }
            else
            {
                leftBtn.gameObject.SetActive(false);
            }

            if (currentWordIndex == scrollItemCount)
            {
                rightBtn.gameObject.SetActive(false);
            }
            else
            {
                rightBtn.gameObject.SetActive(true);
            }
            RefrushBtns();
        }

        /// <summary>
        /// Swipes that end to the right of where they began go back a word and all others go
        /// forward, so a tap with no movement counts as forward. They are ignored during a flip
        /// animation or with more than one touch.
        /// </summary>
        void OnEndDrag(PointerEventData eventData)
        {
            if (book.tweening) return;
            if (Input.touches.Length > 1)
            {
                return;
            }

            if (eventData.position.x > dragStartPosX)
            {
                LastWord();
            }
            else
            {
                NextWord();
            }
        }

        /// <summary>
        /// Speaks the current word, then after the clip's length plus two more seconds moves to the
        /// next word. On the last word it instead waits three seconds and reports the topic
        /// finished with true.
        /// </summary>
        void PlayWordSounds()
        {
            if (m_SpeakTimer != 0)
            {
                TimerHeap.DelTimer(m_SpeakTimer);
                m_SpeakTimer = 0;
            }
            var wordIndex = this.currentWordIndex;
            var bean = dataList[wordIndex];
            Debug.LogError(string.Format("currentWordIndex ={0}", currentWordIndex));
            Debug.LogError(string.Format("scrollItemCount ={0}", scrollItemCount));
            ResourceManagerNew resourceManager = TSingleton<ResourceManagerNew>.GetInstance();
            resourceManager.LoadAssetAsync<AudioClip>(bean.EnVoice + ".ogg", bean.Voice_Abname, (clip) =>
            {
                // A load that completes after the word has changed is discarded, so fast
                // navigation never plays an old word.
                if (wordIndex != currentWordIndex)
                    return;
                if (clip != null)
                {
                    // The timer is cleared again because another call may have started a timer
                    // while this clip was loading.
                    if (m_SpeakTimer != 0)
                    {
                        TimerHeap.DelTimer(m_SpeakTimer);
                        m_SpeakTimer = 0;
                    }
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1f;
                    m_audioSource.loop = false;
                    m_audioSource.Play();
                    // With a 2 s clip, the word ends at 2000 ms and NextWord runs at 4000 ms. Each
                    // stage first checks that the panel is still active.
                    m_SpeakTimer = TimerHeap.AddTimer((uint)(clip.length * 1000), 0, () =>
                    {
                        if (!GetActiveSelf())
                            return;
                        m_SpeakTimer = TimerHeap.AddTimer(2 * 1000, 0, () =>
                        {
                            if (!GetActiveSelf())
                                return;
                            if (currentWordIndex == scrollItemCount)
                            {
                                // This three-second timer is not stored in m_SpeakTimer, so Hide
                                // cannot delete it; only its GetActiveSelf check stops it.
                                TimerHeap.AddTimer(3 * 1000, 0, () =>
                                {
                                    if (!GetActiveSelf()) return;
                                    EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.SceneCoursesPanel, true);
                                });
                            }
                            else
                                NextWord();
                        });
                    });
                }
            });
        }

        /// <summary>
        /// Loads the row's picture asynchronously and sizes the image to the sprite once it
        /// arrives; until then the image keeps the template's sprite.
        /// </summary>
        void LoadImageTextrue(Image image, EnglishtopicBean bean)
        {
            ResourceLoader.ResourceManagerNew resourceManager = Core.TSingleton<ResourceManagerNew>.GetInstance();
            resourceManager.LoadAssetAsync<Sprite>(Common.Utils.GetAssetName(bean.EnPicture, AssetSuffixEnum.png), bean.Picture_Abname,
                (sprite) =>
                {
                    image.sprite = sprite;
                    image.SetNativeSize();
                });
        }

        public override void Hide()
        {
            // Cancels pending narration so no timer advances words after the panel is hidden.
            if (m_SpeakTimer != 0)
            {
                TimerHeap.DelTimer(m_SpeakTimer);
                m_SpeakTimer = 0;
            }
            base.Hide();
        }

        /// <summary>
        /// Skipping is refused while the book is dragging or flipping, and it reports with false,
        /// unlike the true sent when the last word finishes.
        /// </summary>
        void OnClickSkipBtn()
        {
            if (book.pageDragging || book.tweening) return;
            EventDispatcher.TriggerEvent<PanelType,bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.SceneCoursesPanel, false);
        }
    }
}
