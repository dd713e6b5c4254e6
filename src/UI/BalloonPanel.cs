/*
 * Runs a balloon-shooting word quiz in which two rings of word balloons rotate and the player
 * fires a slingshot ball at the balloon that matches the current word. Show loads tuning values
 * from config and calls WordBall, which fills the question stack and builds both rings; play stays
 * paused until the title-intro event arrives. A hit arrives as an event at OnUIBallonSelectMsg,
 * which animates the shot and checks the answer; a correct answer advances the progress bar and,
 * after a delay, pops the next question in NextQueestion. The shared flag m_bPause blocks the
 * update loop, shots and TV key input while a shot or intro is running. TV remote keys move a
 * highlight across balloons through parallel lists of balloon items and their "Select" overlays.
 */
using Common;
using Core;
using DG.Tweening;
using proxy;
using ResourceLoader;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;

namespace UI
{
    /// <summary>
    /// 气球界面
    /// </summary>
    public class BalloonPanel : UIBase
    {
        /// <summary>
        /// Inactive template. InitBalloon clones it for every ring slot, and InitBigBalloon and
        /// InitSmallBalloon read its width to compute the ring radius.
        /// </summary>
        GameObject m_balloonModel;//气球模型
        GameObject m_cardModeRoot;//卡片规则
        /// <summary>
        /// OnUpdate rotates this root and the small-circle root every frame, and Show scales both.
        /// Balloons parented under their Content children turn with them.
        /// </summary>
        GameObject m_bigCircle;//大圆根节点
        GameObject m_smallCircle;//小圆根节点
        /// <summary>
        /// Parent for the cloned big-ring balloons. Because it sits under m_bigCircle, the balloons
        /// follow that ring's rotation without being moved individually.
        /// </summary>
        GameObject m_bigCircleContent;//大圆根节点气球下
        GameObject m_smallCircleContent;//小圆根节点气球下
        GameObject m_backBtn;//back按钮
        GameObject m_weaponRootObj;//武器父层
        /// <summary>
        /// Ball that flies from the weapon to the hit balloon. It rests hidden at local position
        /// zero between shots.
        /// </summary>
        GameObject m_weaponBall;//气球Ball
        Animator m_weaponAni;//武器动画
        /// <summary>
        /// These defaults are overwritten from config every time Show runs, so changing them here
        /// has no effect once the panel is shown.
        /// </summary>
        int m_bigBalloonNum = 9;//大圆上气球数量
        int m_smallBalloonNum = 5;//小圆上气球数量
        float m_bigSpeed = 30f;//大圆旋转速度
        float m_smallSpeed = 10f;//小圆旋转速度
        /// <summary>
        /// Also loaded from config in Show. The double-press window used by OnClickbackBtn is a
        /// separate 2.5 second literal.
        /// </summary>
        uint m_backDelayTime = 3;//back键回退间隔时间 单位秒
        /// <summary>
        /// Milliseconds. The shot divides it by 1000 to get the tween duration in seconds, so 500
        /// gives a 0.5 s flight.
        /// </summary>
        int m_weaponFlyTime = 500;//武器移动时间
        /// <summary>
        /// Cast directly to a DOTween Ease value for the ball flight, so the config value must be a
        /// valid member of that enum.
        /// </summary>
        int m_tweenEaseID = 1;//插值类型
        /// <summary>
        /// Row id for Word_balloonMgr. Show defaults it to 1001, and OnClickbackBtn passes it back
        /// to TopicMainPanel.
        /// </summary>
        int m_curTaskID;
        bool m_IsClickOnMain;
        /// <summary>
        /// Time.realtimeSinceStartup of the last back press that did not leave the panel.
        /// </summary>
        float m_backTimer;
        /// <summary>
        /// Word id being asked right now. The shot handler compares it with BalloonItem.FishID to
        /// decide right or wrong.
        /// </summary>
        int m_curPracticeID;
        /// <summary>
        /// Degrees. OnUpdate resets it to 0 once it reaches 360, so it stays in the range 0 to 360.
        /// </summary>
        float m_bigAngle; //大圆角度
        float m_smallAngle;//小圆角度
        /// <summary>
        /// Starts true, so the rings don't turn and no shot or TV key is accepted until
        /// OnPracticeTitleAppearPanelOver clears it.
        /// </summary>
        bool m_bPause = true;//暂停
        bool m_bNameClipStar = false;//名字片段开始
        bool m_bNeedGuide = false;
        /// <summary>
        /// TimerHeap id of the pending next-question timer. Zero means no timer, and Destroy
        /// deletes the timer only when this is non-zero.
        /// </summary>
        uint m_nameClipTimer = 0;//名字气泡旋转timer
        /// <summary>
        /// Milliseconds. It serves both as the progress-bar tween length and as the delay before
        /// the next question after a correct hit.
        /// </summary>
        uint m_nameClipLength = 1800;//名字时间长度
        /// <summary>
        /// Incremented once per NextQueestion call. m_allCount counts every shot and is what goes
        /// to AutoRewardEffectJumpNext.
        /// </summary>
        int m_rightCount = 0;
        int m_allCount = 0;
        private float startTime;
        /// <summary>
        /// Wrong-answer streak counter used by PlayerSpeakSound together with lastAnswerStatus,
        /// where 2 marks a wrong answer.
        /// </summary>
        private int cobom = 0;
        private int lastAnswerStatus = 0;
        /// <summary>
        /// Guard that PlayCurPracticeSound clears while it starts playback and sets again before
        /// returning.
        /// </summary>
        private bool m_bIsNameVoiceover = true;//名字是否播语音
        List<GameObject> m_cardModeList = new List<GameObject>();//卡片规则列表
        List<GameObject> m_bigBalloonList = new List<GameObject>();//大圆上面的气球
        List<GameObject> m_smallBalloonList = new List<GameObject>();//小圆上面的气球
        /// <summary>
        /// LIFO queue of word ids. Its top is the next question and its count drives the progress
        /// bar.
        /// </summary>
        Stack<int> m_questionStack = new Stack<int>();//问题队列
        Stack<GameObject> m_cardModeStack = new Stack<GameObject>();//卡牌的栈
        /// <summary>
        /// Captured in Init from the weapon's rest pose. After every shot the weapon tweens back to
        /// this position and this angle.
        /// </summary>
        Vector3 m_weaponPos;//武器位置，
        Vector3 m_weaponAngle;//武器朝向
        //引导相关
        GameObject m_guideTargetObj;
        Tweener m_guideTweener;
        uint m_guideTimerID;
        int m_guideTimerIndex;
        Transform[] m_guideTimerImg = new Transform[3];

        Slider m_AttackProgressSlider;   //进度条
        /// <summary>
        /// Total number of questions, set to Times*2 in WordBall. It is the denominator in
        /// RefreProgress.
        /// </summary>
        int m_StudyCount;   //练习总次数
        Text m_QuestionWord;    //题干
        GameObject m_HandleImg1;//进度条图片1
        Image m_HandleImg2;//进度条图片2
        Image m_QuestionPicContainer; //题干图片容器
        Image m_QuestionPic;  //题干图片
        /// <summary>
        /// Five outline colours, applied to balloon text in order and cycled separately for each
        /// ring.
        /// </summary>
        Color[] m_OutLineColor = new Color[5] {
        new Color(0.25490198f,0.67058825f,0.07058824f,1f),
        new Color(0.36078432f,0.4117647f,0.9254902f,1f),
        new Color(0.20392157f,0.24705882f,0.78431374f,1f),
        new Color(0.88235295f,0.3019608f,0.7529412f,1f),
        new Color(0.9490196f,0.5921569f,0.03529412f,1f) };
        /// <summary>
        /// Maps a word id to every balloon that shows that word, across both rings, so hint
        /// animations reach all duplicates.
        /// </summary>
        Dictionary<int, List<GameObject>> m_BalloonSameWordDic = new Dictionary<int, List<GameObject>>();//消除气球，以wordid为key,气球集合为value
        /// <summary>
        /// Consecutive wrong shots. Only a correct hit and Destroy reset it, so once it reaches 2
        /// every further miss replays the hint.
        /// </summary>
        int m_WorngCount;//连续答错次数
        /// <summary>
        /// Kept parallel to m_bigBalloonItemList: index i in both lists refers to the same balloon.
        /// Selection code indexes one list by the other's count.
        /// </summary>
        private List<GameObject> m_tvBigBallSelectList = new List<GameObject>();
        /// <summary>
        /// Index of the highlighted big-ring balloon. The value -1 means no highlight.
        /// </summary>
        private int m_iSelectBigBallUIidx;
        private List<GameObject> m_tvSmallBallSelectList = new List<GameObject>();
        private int m_iSelectSmallBallUIidx;
        /// <summary>
        /// Tells TV keys, shot dispatch and OnUpdate which ring the highlight is on.
        /// </summary>
        private bool m_bIsSelectBig = true; //当前指针在大球上
        private List<BalloonItem> m_bigBalloonItemList = new List<BalloonItem>();
        private List<BalloonItem> m_smallBalloonItemList = new List<BalloonItem>();
        /// <summary>
        /// Aiming line whose length marks the active ring: 750 for big, 350 for small and 0 when
        /// hidden. OnUpdate turns it toward the selected balloon.
        /// </summary>
        private RectTransform m_shootLineRt; //射击线
        private Camera uiCanvasCamera;
        string m_Question = string.Empty;  //问题

        private Button m_skipBtn;

        public BalloonPanel()
        {
            // Sets the layer, show mode and the bundle and prefab names that the UI framework uses
            // to load this panel.
            this.LayerType = UILayerType.Top;
            this.PanelShowType = UIShowType.Normal;
            this.AssetBundleName = "maps_tropic01_ui_balloonpanel";
            this.AssetName = "BalloonPanel.prefab";
            this.HideNeedDestory = true;
        }
        public override void Init(GameObject go)
        {
            // The base Init must run first because it sets the Transform that every Find call
            // below searches.
            base.Init(go);
            //获取UI路径
            m_balloonModel = Transform.Find("BalloonModel").gameObject;
            m_cardModeRoot = Transform.Find("CardRoot").gameObject;
            m_bigCircle = Transform.Find("BigCircleRoot").gameObject;
            m_smallCircle = Transform.Find("SmallCircleRoot").gameObject;
            m_bigCircleContent = Transform.Find("BigCircleRoot/Content").gameObject;
            m_smallCircleContent = Transform.Find("SmallCircleRoot/Content").gameObject;
            m_backBtn = Transform.Find("BackBtn").gameObject;
            m_weaponRootObj = Transform.Find("WeaponRoot").gameObject;
            // The weapon animator lives under the camera node rather than WeaponRoot, and its
            // transform is the one rotated when aiming.
            m_weaponAni = Transform.Find("Camera/dangong").GetComponent<Animator>();
            m_weaponBall = Transform.Find("WeaponRoot/Ball").gameObject;
            m_cardModeList.Add(Transform.Find("CardRoot/Card1").gameObject);
            m_cardModeList.Add(Transform.Find("CardRoot/Card2").gameObject);
            m_cardModeList.Add(Transform.Find("CardRoot/Card3").gameObject);
            m_AttackProgressSlider = Transform.Find("AttackProgressSlider").GetComponent<Slider>();
            // This listener is added once here and removed in Hide, so it stays active for the
            // whole time the panel is visible.
            m_AttackProgressSlider.onValueChanged.AddListener(AttackSliderValueChanged);
            m_QuestionWord = Transform.Find("QuestionContainer/QuestionWord").GetComponent<Text>();
            // Read before any shot changes the transform, so these values are the true rest pose.
            m_weaponPos = m_weaponAni.transform.localPosition;
            m_weaponAngle = m_weaponAni.transform.localEulerAngles;
            // The template must stay hidden; clones are shown only after InitBigBalloon or
            // InitSmallBalloon positions them.
            m_balloonModel.SetActive(false);
            m_weaponBall.SetActive(false);
            EventTriggerListener.Get(m_backBtn).onClick = OnClickbackBtn;
            EventTriggerListener.Get(Transform.Find("voicesBtn").gameObject).onClick = OnVoicesBtn;

            m_HandleImg1 = m_AttackProgressSlider.transform.Find("Handle Slide Area/Handle/img1").gameObject;
            m_HandleImg2 = m_AttackProgressSlider.transform.Find("Handle Slide Area/Handle/img2").GetComponent<Image>();
            m_QuestionPicContainer = Transform.Find("QuestionContainer/Question").GetComponent<Image>();
            m_QuestionPic = m_QuestionPicContainer.transform.Find("Question/Mask/QuestionPic").GetComponent<Image>();
            // Sets a static field on PracticeTitleAppearPanel so its title animation flies toward
            // this panel's question picture.
            PracticeTitleAppearPanel.flyPos = m_QuestionPicContainer.transform.position;//修改起飞点

            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);
            m_shootLineRt = Transform.Find("ShootLine").GetComponent<RectTransform>();
            // The UI canvas camera. OnUpdate uses it to compare the balloon and the aiming line in
            // screen space.
            uiCanvasCamera = TSingletonM<UIManager>.GetInstance().Canvas.worldCamera; //ui相机
        }
        public override void Destroy()
        {
            base.Destroy();
            // Stops a pending next-question timer so it can't fire on a destroyed panel.
            if (m_nameClipTimer != 0)
            {
                TimerHeap.DelTimer(m_nameClipTimer);
                m_nameClipTimer = 0;
            }
            if (m_tvBigBallSelectList != null) { m_tvBigBallSelectList.Clear(); }
            if (m_tvSmallBallSelectList != null) { m_tvSmallBallSelectList.Clear(); }
            if (m_bigBalloonItemList != null) { m_bigBalloonItemList.Clear(); }
            if (m_smallBalloonItemList != null) { m_smallBalloonItemList.Clear(); }
            // The balloon, card and question collections are cleared and then set to null. Show
            // rebuilds only the word dictionary.
            if (m_bigBalloonList != null)
            {
                m_bigBalloonList.Clear();
                m_bigBalloonList = null;
            }
            if (m_smallBalloonList != null)
            {
                m_smallBalloonList.Clear();
                m_smallBalloonList = null;
            }
            if (m_cardModeList != null)
            {
                m_cardModeList.Clear();
                m_cardModeList = null;
            }
            if (m_questionStack != null)
            {
                m_questionStack.Clear();
                m_questionStack = null;
            }
            if (m_cardModeStack != null)
            {
                m_cardModeStack.Clear();
                m_cardModeStack = null;
            }
            // Resets the progress bar and its handle images to their start state. Setting the
            // slider value may also run AttackSliderValueChanged.
            m_QuestionWord.text = string.Empty;
            m_AttackProgressSlider.value = 0;
            m_HandleImg1.SetActive(true);
            m_HandleImg2.fillAmount = 1;
            m_WorngCount = 0;
            if (m_BalloonSameWordDic != null)
            {
                m_BalloonSameWordDic.Clear();
                m_BalloonSameWordDic = null;
            }
        }
        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            //自动缩放ui
            if (Utils.IsPadPlatform())
            {
                m_bigCircle.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f); ;
                m_smallCircle.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);
            }
            else
            {
                m_bigCircle.transform.localScale = Vector3.one;
                m_smallCircle.transform.localScale = Vector3.one;
            }
            // Fallback task used when no data is passed. In that case the skip button keeps its
            // prefab visibility.
            m_curTaskID = 1001;
            if (data != null)
            {
                // When data is present it must hold at least two entries: a task id as int and a
                // bool. Index 1 is read without a length check.
                if (data.data != null && data.data.Length > 0)
                {
                    m_curTaskID = (int)data.data[0];
                    m_IsClickOnMain = (bool)data.data[1];
                    m_skipBtn.gameObject.SetActive(false);
                }
            }

            //播放背景音乐
            string AudioName = Common.Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140013).AudioName, AssetSuffixEnum.ogg);
            string AudioABName = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140013).AbName;
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", AudioName, AudioABName);

            // Counters are reset for this round, and the start time is recorded.
            startTime = Time.realtimeSinceStartup;
            m_rightCount = 0;
            m_allCount = 0;
            // Keeps play frozen until the title intro finishes and OnPracticeTitleAppearPanelOver
            // clears it.
            m_bPause = true;
            // Ring sizes, speeds, back delay, flight time and ease all come from config rows, so
            // the field defaults above are only placeholders.
            m_bigBalloonNum = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40001).Value1;
            m_smallBalloonNum = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40002).Value1;
            m_bigSpeed = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40003).Value1;
            m_smallSpeed = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40004).Value1;
            m_backDelayTime = (uint)ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40005).Value1;
            m_weaponFlyTime = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40006).Value1;
            m_tweenEaseID = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40007).Value1;
            // Recreated here because Destroy sets it to null. It must exist before WordBall adds
            // balloons to it.
            m_BalloonSameWordDic = new Dictionary<int, List<GameObject>>();
            WordBall();
        }

        /// <summary>
        /// 单词的气球玩法
        /// </summary>
        private void WordBall()
        {
            // Resets the progress handle visuals and value before a new round, since
            // AttackSliderValueChanged hides them as progress grows.
            m_HandleImg1.SetActive(true);
            m_HandleImg2.gameObject.SetActive(true);
            m_HandleImg2.fillAmount = 1;
            Debug.LogError("m_curTaskID:" + m_curTaskID);
            m_AttackProgressSlider.value = 0;
            m_cardModeRoot.SetActive(false);
            m_QuestionWord.text = string.Empty;
            Word_balloonBean data = ExcelParser.DataMgrBase<Word_balloonMgr>.instance.GetDataById(m_curTaskID);
            int id = data.QuestionWord1;
            int id2 = data.QuestionWord2;
            int times = data.Times;
            // Two words are each asked Times times, so a Times of 3 gives 6 questions.
            m_StudyCount = data.Times * 2;
            // Filled as Q10 to Q14 and then Q9 down to Q1. InitBalloon pushes this onto a stack,
            // so balloons are created in the order Q1 to Q9, then Q14 down to Q10.
            List<int> tempList = new List<int>();
            tempList.Add(data.Qusetion10);
            tempList.Add(data.Qusetion11);
            tempList.Add(data.Qusetion12);
            tempList.Add(data.Qusetion13);
            tempList.Add(data.Qusetion14);
            tempList.Add(data.Qusetion9);
            tempList.Add(data.Qusetion8);
            tempList.Add(data.Qusetion7);
            tempList.Add(data.Qusetion6);
            tempList.Add(data.Qusetion5);
            tempList.Add(data.Qusetion4);
            tempList.Add(data.Qusetion3);
            tempList.Add(data.Qusetion2);
            tempList.Add(data.Qusetion1);

            // The question stack must be filled before InitBalloon, because the first question is
            // popped inside InitQuestionStack.
            InitQuestionStack(id, id2, times);
            InitBalloon(tempList);
        }
        /// <summary>
        /// 初始化题库
        /// </summary>
        /// <returns></returns>
        private void InitQuestionStack(int id, int id2, int times)
        {
            // Times must be at least 1. With 0 nothing is pushed, and the Pop below throws
            // InvalidOperationException on the empty stack.
            for (int i = 0; i < times; i++)
            {
                m_questionStack.Push(id2);
            }
            for (int j = 0; j < times; j++)
            {
                m_questionStack.Push(id);
            }
            // The stack is LIFO, so pushing id2 first and id last means all `times` copies of id
            // are asked before any of id2; the first one is popped here as the current question.
            // Example: times=3 gives pushes [id2,id2,id2,id,id,id], then the pop leaves 5 entries
            // and m_curPracticeID=id.
            m_curPracticeID = m_questionStack.Pop();
        }
        /// <summary>
        /// 设置标题图片单词
        /// </summary>
        private void SetWordCard()
        {
            // The word text appears at once, while the picture loads asynchronously and replaces
            // the sprite when it arrives.
            m_QuestionWord.text = GetWordInfo(m_curPracticeID);
            string path = __GetWordPic(m_curPracticeID);
            string abName = __GetWordPicAbName(m_curPracticeID);
            path = Common.Utils.GetAssetName(path, AssetSuffixEnum.png);
            // A null sprite only logs a warning, and the previous picture stays on screen.
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(path, abName, (Sprite spr) =>
            {
                if (spr == null)
                {
                    Debug.LogWarning("prefab == null");
                    return;
                }
                m_QuestionPic.sprite = spr;
            });
        }

        /// <summary>
        /// 翻动卡片
        /// </summary>
        private void TurnCardOver()
        {
            // First half of a flip: the card turns edge-on over 0.25 s, and at that moment its
            // first child is shown so the new face is revealed.
            Tween rtween = m_QuestionPicContainer.transform.DOLocalRotate(new Vector3(0, -90, 0), 0.25f);
            rtween.onComplete = () =>
            {
                m_QuestionPicContainer.transform.GetChild(0).gameObject.SetActive(true);
            };
            // The turn back is delayed by 0.25 s so it starts only after the first rotation ends.
            // Without the delay the two tweens would fight over the same transform.
            rtween = m_QuestionPicContainer.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f).SetDelay(0.25f);
        }
        /// <summary>
        /// 根据id获取单词
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetWordInfo(int id)
        {
            // Returns an empty string when the word id has no row. The three lookups below follow
            // the same rule for voice and picture fields.
            WordBean word = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            if (word == null) return string.Empty;
            return word.WordText;
        }
        /// <summary>
        /// 根据id获取语音名字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetWordVoiceName(int id)
        {
            WordBean word = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            if (word == null) return string.Empty;
            return word.WordVoice;
        }
        /// <summary>
        /// 根据id获取语音AB名字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetWordVoiceAbName(int id)
        {
            WordBean word = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            if (word == null) return string.Empty;
            return word.Voice_Abname;
        }
        /// <summary>
        /// 根据id获取图名字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string __GetWordPic(int id)
        {
            WordBean word = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            if (word == null) return string.Empty;
            return word.WordPicture;
        }
        /// <summary>
        /// 根据id获取图名字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string __GetWordPicAbName(int id)
        {
            WordBean word = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            if (word == null) return string.Empty;
            return word.Picture_Abname;
        }

        /// <summary>
        /// 名字气泡玩法
        /// </summary>
        private void FishBall()
        {
            // Name-practice variant. It builds option ids from Option9 down to Option1, and
            // InitCard shuffles them into the question order.
            NamePracticeBean data = ExcelParser.DataMgrBase<NamePracticeMgr>.instance.GetDataById(m_curTaskID);
            List<int> cardList = new List<int>();
            cardList.Add(data.Option9);
            cardList.Add(data.Option8);
            cardList.Add(data.Option7);
            cardList.Add(data.Option6);
            cardList.Add(data.Option5);
            cardList.Add(data.Option4);
            cardList.Add(data.Option3);
            cardList.Add(data.Option2);
            cardList.Add(data.Option1);
            // Same ordering as in WordBall, so the ring layout rule from there applies here too.
            List<int> tempList = new List<int>();
            tempList.Add(data.Qusetion10);
            tempList.Add(data.Qusetion11);
            tempList.Add(data.Qusetion12);
            tempList.Add(data.Qusetion13);
            tempList.Add(data.Qusetion14);
            tempList.Add(data.Qusetion9);
            tempList.Add(data.Qusetion8);
            tempList.Add(data.Qusetion7);
            tempList.Add(data.Qusetion6);
            tempList.Add(data.Qusetion5);
            tempList.Add(data.Qusetion4);
            tempList.Add(data.Qusetion3);
            tempList.Add(data.Qusetion2);
            tempList.Add(data.Qusetion1);
            // InitCard must run before InitBalloon because it pushes the questions and pops the
            // first one.
            InitCard(cardList);
            InitBalloon(tempList);
        }
        /// <summary>
        /// 隐藏界面
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            // Removes the slider listener that was added in Init.
            m_AttackProgressSlider.onValueChanged.RemoveListener(AttackSliderValueChanged);
        }
        /// <summary>
        /// 添加监听
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            // Each listener here has a matching removal in RemoveNotify. Adding one without
            // removing it would leave a handler on a dead panel.
            EventDispatcher.AddEventListener<BalloonItem>("UIBalloonEventType.UIBallonSelectMsg", OnUIBallonSelectMsg);
            EventDispatcher.AddEventListener("PracticeMainPanel.PracticeTitleAppearPanel", OnPracticeTitleAppearPanelOver);
            EventDispatcher.AddEventListener("PracticeMainPanel.PracticeTitleEffectlOver", PracticeTitleEffectlOver);
            EventDispatcher.AddEventListener<BalloonItem>("UIBalloonEventType.UIBallonTvAutoSkip", OnUIBallonTvAutoSkip);//气球移动出屏幕之后自动切换到下一个气球选择上，(TV版的时候需要自动跳过，PC，PAD里面不需要)
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }


        /// <summary>
        /// 移除监听
        /// </summary>
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<BalloonItem>("UIBalloonEventType.UIBallonSelectMsg", OnUIBallonSelectMsg);
            EventDispatcher.RemoveEventListener("PracticeMainPanel.PracticeTitleAppearPanel", OnPracticeTitleAppearPanelOver);
            EventDispatcher.RemoveEventListener("PracticeMainPanel.PracticeTitleEffectlOver", PracticeTitleEffectlOver);
            EventDispatcher.RemoveEventListener<BalloonItem>("UIBalloonEventType.UIBallonTvAutoSkip", OnUIBallonTvAutoSkip);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }


        #region tv相关
        private void TvInputKeyUp(int keyCode)
        {
            // Keys are ignored unless the UI manager reports this panel as the top panel for TV
            // input.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.BalloonPanel)
            {
                return;
            }
            // The confirm keys fire at the highlighted balloon on the active ring, through the
            // balloon's own KeyOprShootBalloon.
            if (keyCode == 23 || keyCode == 66)
            {//ok发送消息
                if (m_bPause)
                {//暂停
                    return;
                }
                if (m_bIsSelectBig)
                {
                    m_bigBalloonItemList[m_iSelectBigBallUIidx].KeyOprShootBalloon();
                }
                else
                {
                    m_smallBalloonItemList[m_iSelectSmallBallUIidx].KeyOprShootBalloon();
                }
            }
            else if (keyCode == 4)
            {//back键返回
                // Passes null event data, which OnClickbackBtn never reads, so the back key
                // behaves like a button press.
                OnClickbackBtn(null);
            }
            else if (keyCode == 20)
            {
                if (m_bPause)
                {//暂停
                    return;
                }
                // Moves the highlight to the small ring. The line is shortened to 350, and the
                // balloon nearest the small ring's reference point is chosen.
                m_bIsSelectBig = false;
                m_shootLineRt.sizeDelta = new Vector2(5, 350);
                m_iSelectSmallBallUIidx = _GetFirstSmallBalloonIdx();
                _SetUIBigBallSelect(-1);
                _SetUISmallBallSelect(m_iSelectSmallBallUIidx);
            }
            else if (keyCode == 19)
            {
                if (m_bPause)
                {//暂停
                    return;
                }
                // Moves the highlight back to the big ring. The line is lengthened to 750, and the
                // nearest eligible big-ring balloon is chosen.
                m_bIsSelectBig = true;
                m_shootLineRt.sizeDelta = new Vector2(5, 750);
                m_iSelectBigBallUIidx = _GetFirstBigBalloonIdx();
                _SetUIBigBallSelect(m_iSelectBigBallUIidx);
                _SetUISmallBallSelect(-1);
            }
            else if (keyCode == 22)
            {
                if (m_bPause)
                {//暂停
                    return;
                }
                // One key calls _RightDirFind and the opposite key calls _LeftDirFind. Each moves
                // to the first neighbour that IfCanOprBalloon accepts.
                _RightDirFind();
            }
            else if (keyCode == 21)
            {
                if (m_bPause)
                {//暂停
                    return;
                }
                _LeftDirFind();
            }

        }
        /// <summary>
        /// Walks indices downward with wraparound: up to 3 steps on the big ring and 2 on the small
        /// one. For example, index 0 of 9 tries 8, 7 and 6. It returns false and keeps the current
        /// selection if none qualifies.
        /// </summary>
        private bool _RightDirFind()
        {
            var retFlag = false;
            if (m_bIsSelectBig)
            {
                int tempIdx = 0;
                for (int i = 1; i < 4; i++)
                {
                    tempIdx = m_iSelectBigBallUIidx - i;
                    if (tempIdx < 0)
                    {
                        // Wraps a negative index using the select-list count. This works because
                        // that list is built in parallel with the item list.
                        tempIdx = tempIdx + m_tvBigBallSelectList.Count;
                    }
                    // The argument matches the TvSkipY value that InitBalloon assigns to big-ring
                    // balloons (-6). The small ring uses -5.
                    if (m_bigBalloonItemList[tempIdx].IfCanOprBalloon(-6))
                    {
                        m_iSelectBigBallUIidx = tempIdx;
                        _SetUIBigBallSelect(m_iSelectBigBallUIidx);
                        retFlag = true;
                        break;
                    }
                }
            }
            else
            {
                int tempIdx = 0;
                for (int i = 1; i < 3; i++)
                {
                    tempIdx = m_iSelectSmallBallUIidx - i;
                    if (tempIdx < 0)
                    {
                        tempIdx = tempIdx + m_tvSmallBallSelectList.Count;
                    }
                    if (m_smallBalloonItemList[tempIdx].IfCanOprBalloon(-5))
                    {
                        m_iSelectSmallBallUIidx = tempIdx;
                        _SetUISmallBallSelect(m_iSelectSmallBallUIidx);
                        retFlag = true;
                        break;
                    }
                }
            }
            return retFlag;
        }
        /// <summary>
        /// Mirror of _RightDirFind that walks upward. For example, index 8 of 9 tries 0, 1 and 2
        /// after wrapping past the end.
        /// </summary>
        private bool _LeftDirFind()
        {
            var retFlag = false;
            if (m_bIsSelectBig)
            {
                int tempIdx = 0;
                for (int i = 1; i < 4; i++)
                {
                    tempIdx = m_iSelectBigBallUIidx + i;
                    // Subtracting the count once is enough, because the step is never larger than
                    // the list size.
                    if (tempIdx > m_tvBigBallSelectList.Count - 1)
                    {
                        tempIdx = tempIdx - m_tvBigBallSelectList.Count;
                    }
                    if (m_bigBalloonItemList[tempIdx].IfCanOprBalloon(-6))
                    {
                        m_iSelectBigBallUIidx = tempIdx;
                        _SetUIBigBallSelect(m_iSelectBigBallUIidx);
                        retFlag = true;
                        break;
                    }
                }
            }
            else
            {
                int tempIdx = 0;
                for (int i = 1; i < 3; i++)
                {
                    tempIdx = m_iSelectSmallBallUIidx + i;
                    if (tempIdx > m_tvSmallBallSelectList.Count - 1)
                    {
                        tempIdx = tempIdx - m_tvSmallBallSelectList.Count;
                    }
                    if (m_smallBalloonItemList[tempIdx].IfCanOprBalloon(-5))
                    {
                        m_iSelectSmallBallUIidx = tempIdx;
                        _SetUISmallBallSelect(m_iSelectSmallBallUIidx);
                        retFlag = true;
                        break;
                    }
                }
            }
            return retFlag;
        }
        /// <summary>
        /// Shows only the overlay at idx and sets IsTvSelect on the matching item. Passing -1
        /// clears the whole ring.
        /// </summary>
        private void _SetUIBigBallSelect(int idx)
        {
            for (var i = 0; i < m_tvBigBallSelectList.Count; i++)
            {
                m_tvBigBallSelectList[i].SetActive(i == idx);
                m_bigBalloonItemList[i].IsTvSelect = (i == idx);
            }
        }
        /// <summary>
        /// Picks the eligible balloon closest to a fixed reference point. Only balloons within a
        /// distance of 100 count, and a closer one replaces the current best.
        /// </summary>
        private int _GetFirstBigBalloonIdx()
        {
            var tempPos = new Vector2(-15f, -5f);
            int retIdx = 0;
            // If no balloon is eligible and within 100, retIdx stays 0, so index 0 is still marked
            // selected.
            float tempDistance = 100.0f;
            for (var i = 0; i < m_bigBalloonItemList.Count; i++)
            {
                var needItem = m_bigBalloonItemList[i];
                needItem.IsTvSelect = false;
                float temp = Vector2.Distance(tempPos, m_bigBalloonItemList[i].GetBalloonPos());
                if (needItem.IfCanOprBalloon(-6) && temp < tempDistance)
                {
                    retIdx = i;
                    tempDistance = temp;
                }
            }
            // Every IsTvSelect was cleared in the loop, so only the returned balloon is flagged
            // here.
            m_bigBalloonItemList[retIdx].IsTvSelect = true;
            return retIdx;
        }
        private void _SetUISmallBallSelect(int idx)
        {
            for (int i = 0; i < m_tvSmallBallSelectList.Count; i++)
            {
                m_tvSmallBallSelectList[i].SetActive(i == idx);
                m_smallBalloonItemList[i].IsTvSelect = (i == idx);
            }
        }
        /// <summary>
        /// Same nearest-eligible search as the big ring, with the small ring's reference point and
        /// its TvSkipY value of -5.
        /// </summary>
        private int _GetFirstSmallBalloonIdx()
        {
            var tempPos = new Vector2(7f, -3f);
            int retIdx = 0;
            float tempDistance = 100.0f;
            for (var i = 0; i < m_smallBalloonItemList.Count; i++)
            {
                var needItem = m_smallBalloonItemList[i];
                needItem.IsTvSelect = false;
                float temp = Vector2.Distance(tempPos, m_smallBalloonItemList[i].GetBalloonPos());
                if (needItem.IfCanOprBalloon(-5) && temp < tempDistance)
                {
                    retIdx = i;
                    tempDistance = temp;
                }
            }
            m_smallBalloonItemList[retIdx].IsTvSelect = true;
            return retIdx;
        }

        //气球移动出屏幕之后自动切换到下一个气球选择上，(TV版的时候需要自动跳过，PC，PAD里面不需要)
        private void OnUIBallonTvAutoSkip(BalloonItem balloonItem)
        {
            // Raised when a balloon leaves the screen. It re-picks the nearest eligible balloon on
            // the current ring and clears the other ring's highlight.
            if (m_bPause)
            {//暂停
                return;
            }
            if (m_bIsSelectBig)
            {
                m_iSelectBigBallUIidx = _GetFirstBigBalloonIdx();
                _SetUIBigBallSelect(m_iSelectBigBallUIidx);
                _SetUISmallBallSelect(-1);
            }
            else
            {
                m_iSelectSmallBallUIidx = _GetFirstSmallBalloonIdx();
                _SetUIBigBallSelect(-1);
                _SetUISmallBallSelect(m_iSelectSmallBallUIidx);
            }
        }

        #endregion

        /// <summary>
        /// 更新绕圆圈旋转
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void OnUpdate(float deltaTime)
        {
            // Base update runs even while paused; the ring motion below does not.
            base.OnUpdate(deltaTime);
            if (m_bPause)
            {//暂停
                return;
            }
            //引导界面
            if (m_bNeedGuide)
            {
                // A pending guide also freezes the rings and the aiming line.
                return;
            }
            // Speeds are degrees per second. At 30 and a 0.02 s frame, the big ring turns 0.6
            // degrees.
            m_bigAngle += deltaTime * m_bigSpeed;
            m_smallAngle += deltaTime * m_smallSpeed;
            // On reaching 360 the angle resets to 0 and drops any overshoot. For example, 360.4
            // becomes 0, not 0.4.
            m_bigAngle = m_bigAngle >= 360 ? 0 : m_bigAngle;
            m_smallAngle = m_smallAngle >= 360 ? 0 : m_smallAngle;
            // The negated angle makes the big ring turn the opposite way from the small ring.
            m_bigCircle.transform.localRotation = Quaternion.Euler(0, 0, -m_bigAngle);
            m_smallCircle.transform.localRotation = Quaternion.Euler(0, 0, m_smallAngle);
            if (m_bIsSelectBig)
            {
                // Bounds check so a cleared selection (-1) leaves the line where it is.
                if (m_iSelectBigBallUIidx >= 0 && m_iSelectBigBallUIidx < m_bigBalloonItemList.Count)
                {
                    var needItem = m_bigBalloonItemList[m_iSelectBigBallUIidx];
                    // Both points go through the UI camera to screen space. The line is then
                    // rotated so its up axis points from itself toward the balloon.
                    var tempPosWt = uiCanvasCamera.WorldToScreenPoint(needItem.GetBalloonPos());
                    var tempPosUIt = uiCanvasCamera.WorldToScreenPoint(m_shootLineRt.position);
                    var tempppp = tempPosWt - tempPosUIt;
                    m_shootLineRt.transform.localRotation = Quaternion.FromToRotation(Vector3.up, tempppp);
                }
            }
            else
            {
                var for3BIds = m_smallBalloonItemList[m_iSelectSmallBallUIidx].GetBalloonPos() - m_shootLineRt.anchoredPosition;
                var temprotation = Quaternion.FromToRotation(Vector3.zero, for3BIds.normalized);
                m_shootLineRt.transform.localRotation = temprotation;
                // The screen-space rotation inside this check is applied last, so it sets the
                // line's final angle for the small ring.
                if (m_iSelectSmallBallUIidx >= 0 && m_iSelectSmallBallUIidx < m_smallBalloonItemList.Count)
                {
                    var needItem = m_smallBalloonItemList[m_iSelectSmallBallUIidx];
                    var tempPosWt = uiCanvasCamera.WorldToScreenPoint(needItem.GetBalloonPos());
                    var tempPosUIt = uiCanvasCamera.WorldToScreenPoint(m_shootLineRt.position);
                    var tempppp = tempPosWt - tempPosUIt;

                    m_shootLineRt.transform.localRotation = Quaternion.FromToRotation(Vector3.up, tempppp);
                }
            }
        }

        /// <summary>
        /// 显示标题结果
        /// </summary>
        private void PracticeTitleEffectlOver()
        {
            // Runs when the title effect ends. It loads the new word's text and picture, then
            // plays the flip.
            SetWordCard();
            TurnCardOver();
        }
        /// <summary>
        /// Title intro finished, so play resumes. The word is spoken, and the TV highlight restarts
        /// on the big ring with a full-length line.
        /// </summary>
        private void OnPracticeTitleAppearPanelOver()
        {
            m_bPause = false;
            PlayCurPracticeSound();
            OnHandleGuideEvent();
            m_bIsSelectBig = true;
            // Clears the small-ring index before selecting on the big ring, so OnUpdate never aims
            // at a stale small balloon.
            m_iSelectSmallBallUIidx = -1;
            m_iSelectBigBallUIidx = _GetFirstBigBalloonIdx();
            _SetUIBigBallSelect(m_iSelectBigBallUIidx);
            m_shootLineRt.sizeDelta = new Vector2(5, 750);
        }


        /// <summary>
        /// Shot entry point. Pausing first blocks any second shot, freezes the rings and stops TV
        /// input until this shot is resolved.
        /// </summary>
        private void OnUIBallonSelectMsg(BalloonItem balloonItem)
        {
            if (balloonItem == null) return;
            if (m_bPause)
            {//暂停
                return;
            }
            m_bPause = true;
            m_allCount++;
            m_weaponAni.SetTrigger("Attack");
            //武器攻击
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140004).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140004).AbName);
            // The target position is captured now, so the ball flies to where the balloon was at
            // fire time even though the balloon keeps its own motion.
            Vector3 pos = balloonItem.transform.position;
            Vector3 heading = Vector3.zero - m_weaponRootObj.transform.position;
            Vector3 heading2 = pos - m_weaponRootObj.transform.position;
            // Aim angle is the angle between weapon-to-origin and weapon-to-balloon, clamped to 30
            // degrees. The sign comes from the cross product's z. For example, 45 degrees becomes
            // 30, negated when the cross points along +z.
            float tempAngle = Vector3.Angle(heading, heading2);
            Vector3 dirCross = Vector3.Cross(heading, heading2);
            //限制射击夹角最大30度
            tempAngle = tempAngle >= 30 ? 30 : tempAngle; ;
            tempAngle *= -Mathf.Sign(Vector3.Dot(dirCross, Vector3.forward));
            m_weaponAni.transform.localEulerAngles = new Vector3(m_weaponAni.transform.localEulerAngles.x, tempAngle, m_weaponAni.transform.localEulerAngles.z);
            // The ball's z scale tweens to 0 over one second before it appears and flies, so each
            // shot lasts at least one second plus the flight time.
            m_weaponBall.transform.DOScaleZ(0, 1f).OnComplete(() =>
            {
                m_weaponBall.SetActive(true);
                // When the flight ends, the ball is reset and hidden and the weapon eases back to
                // its rest pose over 0.5 s. Only then is the answer checked.
                m_weaponBall.transform.DOMove(pos, m_weaponFlyTime / 1000f).SetEase((Ease)m_tweenEaseID).OnComplete(() =>
                {
                    //击中音效
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140005).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140005).AbName);
                    m_weaponBall.transform.localPosition = Vector3.zero;
                    m_weaponBall.SetActive(false);
                    m_weaponAni.transform.DOLocalMove(m_weaponPos, 0.5f);
                    m_weaponAni.transform.DOLocalRotate(m_weaponAngle, 0.5f);
                    // The balloon is told the current question id. Right or wrong is then decided
                    // here from FishID.
                    balloonItem.CheckAnswer(m_curPracticeID);//发送回答
                    // Correct: the wrong streak resets, any hint animation stops, the word is
                    // spoken and the progress bar fills over m_nameClipLength. The game stays
                    // paused until the timer fires.
                    if (balloonItem.FishID == m_curPracticeID)
                    {
                        m_WorngCount = 0;
                        __PlayRightWordAnimtion(false);
                        PlayerSpeakSound(true);
                        m_bNameClipStar = true;
                        // This runs before NextQueestion, so the progress bar counts the remaining
                        // stack before the pop.
                        RefreProgress(m_nameClipLength);
                        // After 1800 ms the timer resumes play, moves the TV highlight to a
                        // neighbour, advances the question and deletes itself.
                        m_nameClipTimer = TimerHeap.AddTimer(m_nameClipLength, 0, () =>
                          {
                              m_bNameClipStar = false;
                              m_bPause = false;
                              if (!_LeftDirFind())
                              {
                                  _RightDirFind();
                              }
                              NextQueestion();
                              if (m_nameClipTimer != 0)
                              {
                                  TimerHeap.DelTimer(m_nameClipTimer);
                                  m_nameClipTimer = 0;
                              }
                          });
                    }
                    else
                    {
                        // Wrong: play resumes at once, and __CheckRoorNum may start the hint on
                        // the correct balloons.
                        PlayerSpeakSound(false);
                        m_bPause = false;
                        __CheckRoorNum();

                    }
                });
            });
        }

        private void OnVoicesBtn(PointerEventData data)
        {
            PlayCurPracticeSound();
        }

        /// <summary>
        /// 初始化气球
        /// </summary>
        /// <param name="tempList"></param>
        private void InitBalloon(List<int> tempList)
        {
            // Pushing the list onto a stack reverses it. Pops hand the first ids to the big ring
            // and the rest to the small ring.
            Stack<int> questionList = new Stack<int>();
            for (int index = 0; index < tempList.Count; index++)
            {
                questionList.Push(tempList[index]);
            }
            // Each ring restarts the colour cycle at 0. With 9 balloons the big ring uses colours
            // 0 to 4, then 0 to 3.
            int OutLineColorIndex = 0;
            m_tvBigBallSelectList.Clear();
            m_bigBalloonItemList.Clear();
            // The two ring counts together must not exceed the 14 ids supplied, because Stack.Pop
            // throws on an empty stack.
            for (int i = 0; i < m_bigBalloonNum; i++)
            {
                if (questionList.Count < 0) continue; ;
                GameObject obj = GameObject.Instantiate(m_balloonModel);
                obj.transform.SetParent(m_bigCircleContent.transform, false);
                obj.SetActive(false);
                // Each clone is created hidden, gets a BalloonItem with its word id and ring flag,
                // and is shown only after being positioned.
                int id = questionList.Pop();
                obj.AddComponent<BalloonItem>().Init(id, true);
                SetTextOutLine(obj.transform, OutLineColorIndex);
                OutLineColorIndex++;
                if (OutLineColorIndex >= m_OutLineColor.Length)
                {
                    OutLineColorIndex = 0;
                }
                // Moving each clone last keeps the sibling order the same as the creation order.
                obj.transform.SetAsLastSibling();
                m_bigBalloonList.Add(obj);
                // Registers the balloon under its word id so duplicates on either ring can be
                // found for hints.
                __AddToWordDic(id, obj);
                var needItem = obj.GetComponent<BalloonItem>();
                // This value is later passed to IfCanOprBalloon for the big ring. The TV selection
                // code relies on it matching.
                needItem.TvSkipY = -6;
                m_bigBalloonItemList.Add(needItem);
                // The "Select" overlay is stored at the same index as the item, keeping the TV
                // lists parallel.
                m_tvBigBallSelectList.Add(obj.transform.Find("Select").gameObject);
            }
            OutLineColorIndex = 0;
            m_tvSmallBallSelectList.Clear();
            m_smallBalloonItemList.Clear();
            for (int i = 0; i < m_smallBalloonNum; i++)
            {
                if (questionList.Count < 0) continue; ;
                GameObject obj = GameObject.Instantiate(m_balloonModel);
                obj.transform.SetParent(m_smallCircleContent.transform, false);
                obj.SetActive(false);
                int id = questionList.Pop();
                obj.AddComponent<BalloonItem>().Init(id, false);
                SetTextOutLine(obj.transform, OutLineColorIndex);
                OutLineColorIndex++;
                if (OutLineColorIndex >= m_OutLineColor.Length)
                {
                    OutLineColorIndex = 0;
                }
                obj.transform.SetAsLastSibling();
                m_smallBalloonList.Add(obj);
                __AddToWordDic(id, obj);
                var needItem = obj.GetComponent<BalloonItem>();
                needItem.TvSkipY = -5;
                m_smallBalloonItemList.Add(needItem);
                m_tvSmallBallSelectList.Add(obj.transform.Find("Select").gameObject);
            }
            //初始化气球位置
            InitBigBalloon();
            InitSmallBalloon();
            // Highlights start cleared and the line hidden, because the game stays paused until
            // the title intro ends.
            _SetUIBigBallSelect(-1);
            _SetUISmallBallSelect(-1);
            m_shootLineRt.sizeDelta = new Vector2(0, 0);
        }
        /// <summary>
        /// A repeated word id adds the balloon to the existing list, so the first balloon for an id
        /// creates it.
        /// </summary>
        private void __AddToWordDic(int id, GameObject go)
        {
            if (m_BalloonSameWordDic.ContainsKey(id))
            {
                m_BalloonSameWordDic[id].Add(go);
            }
            else
            {
                List<GameObject> temp = new List<GameObject>();
                temp.Add(go);
                m_BalloonSameWordDic.Add(id, temp);
            }
        }
        /// <summary>
        /// When the id is missing, TryGetValue overwrites endlist with null, so null is returned
        /// after the warning.
        /// </summary>
        private List<GameObject> GetWordBallListById(int id)
        {
            List<GameObject> endlist = new List<GameObject>();
            bool GetSuccess = m_BalloonSameWordDic.TryGetValue(id, out endlist);
            if (!GetSuccess)
            {
                Debug.LogWarning("backlist == null");
            }
            return endlist;
        }



        /// <summary>
        /// The hint starts on the second consecutive miss and again on every later miss, until a
        /// correct hit resets the count.
        /// </summary>
        private void __CheckRoorNum()
        {
            m_WorngCount += 1;
            if (m_WorngCount < 2) return;
            __PlayRightWordAnimtion();
        }
        /// <summary>
        /// Affects every balloon showing the current word, on both rings.
        /// </summary>
        private void __PlayRightWordAnimtion(bool play = true)
        {
            List<GameObject> endlist = GetWordBallListById(m_curPracticeID);
            for (int i = 0; i < endlist.Count; i++)
            {
                GameObject go = endlist[i].transform.Find("WordText").gameObject;
                DOTweenAnimation dot = go.GetComponent<DOTweenAnimation>();
                // DORestart rewinds the text animation first. Play then runs it again, and pause
                // leaves it still at its start, which is how a correct hit stops a hint.
                dot.DORestart();
                if (play)
                {
                    dot.DOPlay();
                }
                else
                {
                    dot.DOPause();
                }
            }
        }
        /// <summary>
        /// Index must be 0 to 4. InitBalloon wraps it before it reaches the colour array length.
        /// </summary>
        private void SetTextOutLine(Transform tran, int index)
        {
            Outline line = tran.Find("WordText").GetComponent<Outline>();
            line.effectColor = m_OutLineColor[index];
        }
        /// <summary>
        /// 初始化大圆
        /// </summary>
        private void InitBigBalloon()
        {
            float angle = 0;
            float childAngle = 0;
            // Radius is half the ring width plus half the balloon width, so balloons sit just
            // outside the ring's edge.
            float r = m_bigCircle.GetComponent<RectTransform>().rect.width / 2;
            float l = r + m_balloonModel.GetComponent<RectTransform>().rect.width / 2;
            for (int i = 0; i < m_bigBalloonNum; i++)
            {
                // Balloon i sits at 40*i degrees when there are 9 balloons.
                float radian = angle / 180 * Mathf.PI;
                float x = l * Mathf.Cos(radian);
                float y = l * Mathf.Sin(radian);
                // The step is integer division: 9 balloons give 40 degrees, and 7 give 51, with
                // any remainder dropped.
                angle += (360 / m_bigBalloonNum);
                if (i <= 0)
                {
                    childAngle = 0;
                }
                else
                {
                    childAngle += (360 / m_bigBalloonNum);
                }
                m_bigBalloonList[i].transform.localPosition = new Vector3(x, y, 0);
                // The tilt follows each balloon's position angle minus 50 degrees. For example,
                // balloon 2 of 9 sits at 80 degrees and tilts to 30.
                m_bigBalloonList[i].transform.localEulerAngles = new Vector3(0, 0, childAngle - 50);
                m_bigBalloonList[i].SetActive(true);
            }
        }
        /// <summary>
        /// 初始化小圆
        /// </summary>
        private void InitSmallBalloon()
        {
            float angle = 0;
            float chilidAngle = 0;
            float r = m_smallCircle.GetComponent<RectTransform>().rect.width / 2;
            // The small ring adds only a quarter of the balloon width, so its balloons sit closer
            // to the ring edge than those on the big ring.
            float l = r + m_balloonModel.GetComponent<RectTransform>().rect.width / 4;
            for (int i = 0; i < m_smallBalloonNum; i++)
            {
                float radian = angle / 180 * Mathf.PI;
                float x = l * Mathf.Cos(radian);
                float y = l * Mathf.Sin(radian);
                angle += (360 / m_smallBalloonNum);
                if (i <= 0)
                {
                    chilidAngle = 0;
                }
                else
                {
                    chilidAngle += (360 / m_smallBalloonNum);
                }
                m_smallBalloonList[i].transform.localPosition = new Vector3(x, y, 0);
                m_smallBalloonList[i].transform.localEulerAngles = new Vector3(0, 0, chilidAngle - 50);
                m_smallBalloonList[i].SetActive(true);
            }
        }
        /// <summary>
        /// 初始化排序卡片
        /// </summary>
        private void InitCard(List<int> list)
        {
            // Shuffles in place by swapping each position with a random index. random.Next's upper
            // bound is exclusive.
            System.Random random = new System.Random();
            int temp = -1;
            for (int i = 0; i < list.Count; i++)
            {
                temp = random.Next(0, list.Count - 1);
                if (temp != i)
                {
                    int value = list[i];
                    list[i] = list[temp];
                    list[temp] = value;
                }
            }
            int m_cardModeIndex = 0;
            for (int i = 0; i < list.Count; i++)
            {
                // Cards cycle through the three templates in order, so the fourth card reuses
                // Card1's look.
                var mon = GameObject.Instantiate(m_cardModeList[m_cardModeIndex]);
                m_cardModeIndex++;
                if (m_cardModeIndex >= m_cardModeList.Count)
                {
                    m_cardModeIndex = 0;
                }
                mon.transform.SetParent(m_cardModeRoot.transform, false);
                mon.transform.Find("Text").GetComponent<LocalizedText>().text = CreatureParse.GetName(list[i]);
                // Slides in from x = -1500. The delay uses the already-incremented template index,
                // so the delays cycle 0.2, 0.4, 0 s.
                mon.transform.DOMoveX(-1500, 0.8f).SetEase(Ease.OutExpo).SetDelay(m_cardModeIndex * 0.2f).From();
                m_cardModeStack.Push(mon);
                // Cards and ids are pushed together, so the last card created matches the first
                // question popped below.
                m_questionStack.Push(list[i]);
            }
            //隐藏卡片
            for (int i = 0; i < m_cardModeList.Count; i++)
            {
                // The templates are hidden after cloning, so only the clones show.
                m_cardModeList[i].SetActive(false);
            }
            // Pops the first question. The remaining stack then holds the rest in reverse creation
            // order.
            m_curPracticeID = m_questionStack.Pop();
        }
        /// <summary>
        /// 下一个问题
        /// </summary>
        private void NextQueestion()
        {
            // Counts each correct answer. The question pop follows only when the stack is not
            // empty.
            m_rightCount += 1;
            // While questions remain, the next word id is popped and becomes the target for both
            // balloon comparison and voice.
            if (m_questionStack.Count > 0)
            {
                m_curPracticeID = m_questionStack.Pop();
                // Exactly 2 left after the pop means the first word's block has just ended when
                // times is 3, so the game pauses and replays the title intro for the new word.
                // OnPracticeTitleAppearPanelOver unpauses it. This check only lines up with the
                // word switch when times is 3.
                if (m_questionStack.Count == 2)
                {
                    m_bPause = true;
                    _SetUIBigBallSelect(-1);
                    _SetUISmallBallSelect(-1);
                    m_shootLineRt.sizeDelta = new Vector2(0, 0);
                    PracticeTitleAppearPanel.PlayTitleAppear(m_curPracticeID);
                }
            }
            else
            {
                // No questions left: play freezes, highlights and the line are cleared, and the
                // practice proxy decides where to go next.
                if (m_questionStack.Count <= 0)
                {
                    m_bPause = true;
                    _SetUIBigBallSelect(-1);
                    _SetUISmallBallSelect(-1);
                    m_shootLineRt.sizeDelta = new Vector2(0, 0);
                    PracticeMainProxy practiceProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
                    // For an unfinished Name step with auto-learn on, state is saved and the next
                    // game is requested after the reward effect.
                    if (!practiceProxy.IsFinishState(PracticeStep.Name) && practiceProxy.GetAutoLearn())
                    {
                        practiceProxy.SavePracticeState();
                        Action callback = () =>
                         {
                             EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.BalloonPanel, true);
                         };
                        practiceProxy.AutoRewardEffectJumpNext(callback, false, m_allCount, m_allCount);
                    }
                    else
                    {
                        // Otherwise a successful save leads to the result panel, which hides this
                        // panel. A failed save goes straight to the next game.
                        if (practiceProxy.SavePracticeState())
                        {
                            Action callback = () =>
                             {
                                 UIData updata = new UIData();
                                 updata.needHidePanelList.Add(PanelType.BalloonPanel);
                                 EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeResultPanel, updata);
                             };
                            practiceProxy.AutoRewardEffectJumpNext(callback, false, m_allCount, m_allCount);
                        }
                        else
                        {
                            Action callback = () =>
                             {
                                 Dictionary<string, string> topicParams = new Dictionary<string, string>();
                                 topicParams["type"] = "Topic" + ((m_curTaskID % 1000) + 100) + "_" + 15;
                                 EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.BalloonPanel, true);
                             };
                            practiceProxy.AutoRewardEffectJumpNext(callback, false, m_allCount, m_allCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 返回到上一级界面
        /// </summary>
        private void OnClickbackBtn(PointerEventData data)
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            // Two presses within 2.5 s leave for TopicMainPanel with the task id. A single press
            // only wiggles the button.
            if (Time.realtimeSinceStartup - m_backTimer < 2.5f)
            {
                UIData data2 = new UIData();
                data2.data = new object[1] { m_curTaskID };
                data2.needHidePanelList.Add(PanelType.BalloonPanel);
                // Leaving does not update m_backTimer. The timer is set only by a first press.
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicMainPanel, data2);
            }
            else
            {
                // Records the press time, then rotates the button to -90 and back over 1.5 s each
                // as feedback.
                m_backTimer = Time.realtimeSinceStartup;
                m_backBtn.transform.DOLocalRotate(new Vector3(0, 0, -90), 1.5f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    m_backBtn.transform.DOLocalRotate(Vector3.zero, 1.5f).SetEase(Ease.OutBack);
                });
            }
        }
        /// <summary>
        /// 玩家说话
        /// </summary>
        private void PlayerSpeakSound(bool isRight)
        {
            // A correct answer repeats the word voice. A wrong answer may play an encouragement
            // line instead.
            if (isRight)
            {
                PlayCurPracticeSound();
            }
            else
            {
                // Correct answers do not touch lastAnswerStatus, so two misses still count as a
                // pair even with a correct hit between them.
                if (lastAnswerStatus == 2)
                {//2是小孩答错
                    cobom = cobom + 1;
                }
                else
                {
                    cobom = 0;
                }
                lastAnswerStatus = 2;
                // On every second miss since the last voice line, both counters reset and one
                // voice is played.
                if (cobom == 1)
                {
                    // Range with int bounds excludes the max, so the voice id is 251006, 251007 or
                    // 251008.
                    int odds = UnityEngine.Random.Range(0, 3);
                    int needId = 251006 + odds;
                    lastAnswerStatus = 0;
                    cobom = 0;
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(needId), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(needId));
                }
            }

        }
        /// <summary>
        /// 播放当前口述语音
        /// </summary>
        private void PlayCurPracticeSound()
        {
            // Skips when the guard is already cleared.
            if (!m_bIsNameVoiceover) return;
            string key = GetWordVoiceName(m_curPracticeID);
            m_bIsNameVoiceover = false;
            // For Chinese the clip is loaded asynchronously first and played from the load
            // callback. Other languages fire the play event directly.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                string audioName = Common.Utils.GetAssetName(key, AssetSuffixEnum.ogg);
                string audioAbName = GetWordVoiceAbName(m_curPracticeID);
                if (audioName == null)
                {
                    Debug.LogWarningFormat(" {0} == null ", audioName);
                    m_bIsNameVoiceover = true;
                    return;
                }
                // An empty bundle name restores the guard and returns without playing.
                if (audioAbName == string.Empty)
                {
                    Debug.LogWarningFormat(" {0} == string.Empty ", audioAbName);
                    m_bIsNameVoiceover = true;
                    return;
                }
                // The guard is restored right after starting the load, not when the clip finishes.
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(audioName, audioAbName, (AudioClip clip) =>
                {
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", audioName, audioAbName);
                });
            }
            else
            {
                // This branch has no empty-name checks; the names go straight into the play event.
                string audioName = Common.Utils.GetAssetName(key, AssetSuffixEnum.ogg);
                string audioAbName = GetWordVoiceAbName(m_curPracticeID);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", audioName, audioAbName);
            }
            m_bIsNameVoiceover = true;
        }

        #region 触发引导相关
        /// <summary>
        /// 播放引导
        /// </summary>
        private void OnHandleGuideEvent()
        {
        }
        /// <summary>
        /// 引导玩玩法结束
        /// </summary>
        private void OnHandleGuideEventOver()
        {
            // Works only while a guide is pending and the guide flow for name practice reports as
            // saved.
            if (!m_bNeedGuide) return;
            if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>().IsSaveFinishGuideFlow(GuideEventType.GUIDE_NAME_PRACTICE)) return;

            EventDispatcher.TriggerEvent<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_NAME_PRACTICE);
            Transform guideMask = Transform.Find("GuideMask");
            if (guideMask != null)
            {
                m_guideTweener.Pause();
                m_guideTimerImg[0] = guideMask.transform.Find("1");
                m_guideTimerImg[1] = guideMask.transform.Find("2");
                m_guideTimerImg[2] = guideMask.transform.Find("3");
                // Countdown: on each timer tick only image m_guideTimerIndex-1 is shown, then the
                // index decreases. This shows "3", "2" and "1", then none.
                m_guideTimerIndex = 3;
                m_guideTimerID = TimerHeap.AddTimer(0u, 1000, () =>
                {
                    for (int index = 0; index < m_guideTimerImg.Length; index++)
                    {
                        m_guideTimerImg[index].gameObject.SetActive(false);
                        if (index + 1 == m_guideTimerIndex)
                        {
                            m_guideTimerImg[index].gameObject.SetActive(true);
                        }
                    }
                    m_guideTimerIndex--;
                    // After the blank tick the index drops below 0. The timer is then deleted, the
                    // mask is hidden and the guide flag is cleared, which lets OnUpdate spin the
                    // rings again.
                    if (m_guideTimerIndex < 0)
                    {
                        if (m_guideTimerID != 0)
                        {
                            TimerHeap.DelTimer(m_guideTimerID);
                            m_guideTimerID = 0;
                        }
                        m_bNeedGuide = false;
                        guideMask.gameObject.SetActive(false);
                    }
                });
            }
            // Removes the Canvas and GraphicRaycaster on the guide target and hides the finger
            // hint.
            if (m_guideTargetObj != null)
            {
                Canvas canvas = m_guideTargetObj.GetComponent<Canvas>();
                GraphicRaycaster graphicRaycast = m_guideTargetObj.GetComponent<GraphicRaycaster>();
                if (graphicRaycast != null) GameObject.Destroy(m_guideTargetObj.GetComponent<GraphicRaycaster>());
                if (canvas != null) GameObject.Destroy(m_guideTargetObj.GetComponent<Canvas>());
                Transform finger = m_guideTargetObj.transform.Find("finger_click");
                if (finger != null) finger.gameObject.SetActive(false);
            }
        }
        #endregion

        /// <summary>
        /// 刷新进度
        /// </summary>
        private void RefreProgress(uint moveTimes)
        {
            //刷新进度条
            int residue = m_questionStack.Count;
            // Progress is the share of questions no longer on the stack. With 6 questions and 5
            // left it is 1 - 5/6, about 0.17, and it reaches 1 on the final correct hit.
            float endvalue = 1.0f - (residue * 1.0f) / m_StudyCount;
            float time = moveTimes / 1000.0f;
            // Tweens the slider from its current value to the target over moveTimes ms, which is
            // 1.8 s by default.
            DOTween.To(() => m_AttackProgressSlider.value, x => m_AttackProgressSlider.value = x, endvalue, time).SetEase(Ease.Linear);
        }

        private void AttackSliderValueChanged(float progress)
        {
            // The first handle image shows only while progress is at most 0.01.
            m_HandleImg1.SetActive((progress > 0.01f) ? false : true);

            // From 0.78 up, the second image shrinks as 1 - (progress - 0.7). For example, 0.78
            // gives 0.92 and 0.98 gives 0.72. Values between 0.7 and 0.78 leave it unchanged.
            if (progress >= 0.78f)
            {
                float detalAlpha = progress - 0.7f;
                m_HandleImg2.fillAmount = 1 - detalAlpha;
            }
            // Above 0.98 the second image is hidden; WordBall turns it on again for the next
            // round.
            if (progress > 0.98f)
            {
                m_HandleImg2.gameObject.SetActive(false);
            }
        }
        private void OnClickSkipBtn()
        {
            // Asks for the next game with false, whereas the automatic finish paths in
            // NextQueestion pass true.
            EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.BalloonPanel, false);
        }
    }
}
