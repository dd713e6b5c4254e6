/*
 * Plays a topic's practice video in a full-screen panel after a spoken title intro. Show reads the
 * topic id from the passed data, picks a localized name and video id, fits the video area to 16:9,
 * and starts a coroutine that requests the mp4 and then prepares the VideoPlayer. It also starts
 * the narration chain in PlaySoundAndVideo, whose timers call PlayFishVideo; prepareCompleted
 * calls PlayFishVideo too, but only once the title object is hidden. OnUpdate copies the player's
 * frame, time label and slider position each frame, while slider pointer events pause and then
 * seek. OnVideoComplete unhooks the player and nulls the field, after which the null-guarded
 * handlers return early.
 */
using Common;
using Core;
using DG.Tweening;
using System;
using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using UnityEngine.Video;

public class PracticeVideoPanel : UIBase
{
    public GameObject m_titleObj;
    public GameObject m_loadingEffect;
    public LocalizedText m_titleText;
    public GameObject m_toolBar;
    public RectTransform m_screenRect;
    public GameObject m_playBtn;
    public VideoPlayer m_videoPlayer;
    public AudioSource m_audioSource;
    public RawImage m_rawImage;
    public GameObject m_scenePauseBtn;
    public GameObject m_closeBtn;
    public Text m_timeText;
    public Slider m_progression;

    TopicBean m_topicBeanData;
    string m_videoID;

    /// <summary>
    /// Largest 16:9 size that fits inside the panel rect, computed in Show.
    /// </summary>
    Vector2 m_fullSize;
    /// <summary>
    /// Set when the loop point is reached; while true the TV confirm keys no longer toggle play and
    /// pause.
    /// </summary>
    bool m_bOver = false;

    /// <summary>
    /// Value of m_totalPlayTime when the slider last followed the player; used to time the 0.8 s
    /// hold after a seek.
    /// </summary>
    private float m_lastCountTime = 0f;

    /// <summary>
    /// Accumulates Time.deltaTime while the slider is not being dragged; reset to zero in
    /// PlayFishVideo.
    /// </summary>
    private float m_totalPlayTime = 0f;

    /// <summary>
    /// Video length in seconds (frameCount / frameRate), used as the slider maximum and the total
    /// in the time label.
    /// </summary>
    private float m_totalVideoLength = 0f;

    /// <summary>
    /// True while the pointer is held on the slider; freezes the slider sync in OnUpdate.
    /// </summary>
    private bool m_bAdjustVideo = false;
    /// <summary>
    /// Set on pointer down; keeps OnUpdate from writing the player's time into the slider until 0.8
    /// s of play time pass after release.
    /// </summary>
    private bool m_bSkip = false;
    private float m_startTime = 0f;
    /// <summary>
    /// Time of the last close press; a second press within 2.5 s actually closes the panel.
    /// </summary>
    private float m_backTimer = 0;
    /// <summary>
    /// Seconds accumulated while the player is playing; the TV confirm keys only toggle playback
    /// after this exceeds 1 s.
    /// </summary>
    private float m_onlineTime = 0;

    public PracticeVideoPanel()
    {
        LayerType = UILayerType.Top;
        PanelShowType = UIShowType.Normal;
        AssetBundleName = "maps_tropic01_ui_practicevideopanel";
        AssetName = "PracticeVideoPanel.prefab";
        HideNeedDestory = true;
        /*----------------Start_Auto_Generate----------------*/
        /*----------------End_Auto_Generate----------------*/
    }
    /*----------------Start_Auto_Generate----------------*/
    #region Overrides

    public override void Init(GameObject go)
    {
        // Child paths must match the prefab hierarchy, otherwise Find returns null and the
        // .gameObject or GetComponent access throws.
        base.Init(go);
        m_titleObj = Transform.Find("Title").gameObject;
        m_loadingEffect = Transform.Find("loading").gameObject;
        m_toolBar = Transform.Find("Video/BgImage").gameObject;
        m_titleText = Transform.Find("Title/Text").GetComponent<LocalizedText>();
        m_screenRect = Transform.Find("Video").GetComponent<RectTransform>();
        m_videoPlayer = Transform.Find("Video/VideoPlayer").GetComponent<VideoPlayer>();
        m_audioSource = Transform.Find("Video/VideoPlayer").GetComponent<AudioSource>();
        m_rawImage = Transform.Find("Video/Capture").GetComponent<RawImage>();
        m_progression = Transform.Find("Video/BgImage/Slider").GetComponent<Slider>();
        m_timeText = Transform.Find("Video/BgImage/TimeText").GetComponent<Text>();
        m_closeBtn = Transform.Find("Video/Close").gameObject;
        m_playBtn = Transform.Find("Video/PlayBtn").gameObject;

        EventTriggerListener.Get(m_playBtn).onClick = OnClickPlayBtn;
        EventTriggerListener.Get(m_closeBtn).onClick = OnClickCloseBtn;
        // Clicking the video image pauses; pressing and releasing the slider drives seeking
        // through OnPointerDown and OnPointerUp.
        EventTriggerListener.Get(m_rawImage.gameObject).onClick = OnClickScenePauseBtn;
        EventTriggerListener.Get(m_progression.gameObject).onDown = OnPointerDown;
        EventTriggerListener.Get(m_progression.gameObject).onUp = OnPointerUp;

        // Subscribed once here; OnVideoComplete removes both handlers, so they stop firing after
        // the video completes or the panel closes.
        m_videoPlayer.loopPointReached += EndReached;
        m_videoPlayer.prepareCompleted += PrepareCompleted;
    }
    public override void Destroy()
    {
        // Stops and unhooks the player before the base class tears the panel down.
        OnVideoComplete();
        base.Destroy();
    }
    public override void Show(UIData data, Action showCallback)
    {
        base.Show(data, showCallback);
        // After OnVideoComplete the player field is null, so Show does nothing beyond the base
        // call.
        if (null == m_videoPlayer)
        {
            return;
        }
        // The first data element is the topic id looked up below.
        if (null == data || data.data == null || data.data.Length <= 0)
        {
            return;
        }

        // Restarted at zero so the TV confirm keys are ignored until this video has played for
        // over a second.
        m_onlineTime = 0;
        // Background music stops here and resumes through ContinueMusic when the video ends or the
        // panel closes.
        EventDispatcher.TriggerEvent("SettingEvent.StopMusic");

        m_topicBeanData = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById((int)data.data[0]);
        string name = string.Empty;
        // The Chinese name table supplies name and video id when the language is CN; any other
        // language uses the English table.
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            var topic_CN_bean = ExcelParser.DataMgrBase<TopiceName_zh_CNMgr>.instance.GetDataById(m_topicBeanData.ID);
            name = topic_CN_bean.Name;
            m_videoID = topic_CN_bean.VideoStype;
        }
        else
        {
            var topic_EN_bean = ExcelParser.DataMgrBase<TopiceName_enMgr>.instance.GetDataById(m_topicBeanData.ID);
            name = topic_EN_bean.Name;
            m_videoID = topic_EN_bean.VideoStype;
        }
        Transform.SetAsLastSibling();
        m_fullSize = Transform.GetComponent<RectTransform>().rect.size;
        // Example: a 1920x1200 panel gives 1920 / 1.7777778 = 1080, which is not above 1200, so y
        // becomes 1080; a 2400x1080 panel gives 1350 > 1080, so x becomes 1080 × 1.7777778 = 1920.
        if (m_fullSize.x / m_fullSize.y != 1.7777778f)
        {
            if (m_fullSize.x / 1.7777778f > m_fullSize.y)
            {
                m_fullSize.x = m_fullSize.y * 1.7777778f;
            }
            else
            {
                m_fullSize.y = m_fullSize.x / 1.7777778f;
            }
        }
        m_screenRect.sizeDelta = m_fullSize;//调整播放区域的分辨率(用于横屏视频或存在不匹配16:9视频）
        m_bOver = false;
        m_startTime = Time.realtimeSinceStartup;
        // Runs on the Main singleton, not on this panel.
        TSingletonM<Main>.GetInstance().StartCoroutine(PrepareFishVideo());
        m_titleObj.SetActive(true);
        m_loadingEffect.SetActive(false);
        m_titleText.SetLocalizationName(name);
        // The title text starts at zero scale; the narration callback scales it up to 1 over one
        // second.
        m_titleText.transform.localScale = Vector3.zero;
        PlaySoundAndVideo();
    }

    public override void AddNotify()
    {
        base.AddNotify();
        EventDispatcher.AddEventListener<bool>(Main.OnApplicationPauseMsg, OnAppGetPause);
        EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
    }

    public override void RemoveNotify()
    {
        base.RemoveNotify();
        EventDispatcher.RemoveEventListener<bool>(Main.OnApplicationPauseMsg, OnAppGetPause);
        EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
    }

    private void TvInputKeyUp(int keyCode)
    {
        // Acts only when the UI manager reports this panel as the top panel for TV input.
        if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.PracticeVideoPanel)
            return;
        if (null == m_videoPlayer) return;
        // Keys 23 and 66 toggle pause and play; key 4 acts like a press of the close button.
        if (keyCode == 23 || keyCode == 66)
        {
            if(!m_bOver && m_onlineTime > 1f)
            {
                if (m_videoPlayer.isPlaying)
                {
                    OnClickScenePauseBtn(null);
                }
                else
                {
                    OnClickPlayBtn(null);
                }
            }
        }
        else if (keyCode == 4)
        {
            OnClickCloseBtn(null);
        }
    }

    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        if (null != m_videoPlayer)
        {
            if (m_videoPlayer.isPlaying)
            {
                if(!m_rawImage.gameObject.activeSelf)
                {
                    m_rawImage.gameObject.SetActive(true);
                }
                // PlayFishVideo leaves the loading effect on; it is hidden once the player reports
                // a frame index of zero or more.
                if(m_rawImage.color != Color.white && m_videoPlayer.frame >= 0)
                {
                    m_rawImage.color = Color.white;
                    m_loadingEffect.SetActive(false);
                }
                m_onlineTime += deltaTime;
                m_rawImage.texture = m_videoPlayer.texture;
            }

            // Runs even while paused, so the label follows seeks made on the slider.
            DateFormat();
            if (!m_bAdjustVideo)
            {
                m_totalPlayTime += Time.deltaTime;
                if (!m_bSkip)
                {
                    m_progression.value = (float)m_videoPlayer.time;
                    m_lastCountTime = m_totalPlayTime;
                }
                // Example: if m_lastCountTime was 10.0 when the slider was pressed, the skip flag
                // clears once m_totalPlayTime reaches 10.8 after release, and the slider follows
                // the player again.
                if (m_totalPlayTime - m_lastCountTime >= 0.8f)
                {
                    m_bSkip = false;
                }
            }
        }
    }

    #endregion
    /*----------------End_Auto_Generate----------------*/
    IEnumerator PrepareFishVideo()
    {
        // The request is awaited and disposed before the player is pointed at the same URL.
        using (UnityWebRequest uwr = new UnityWebRequest(PathHelper.VideoPath + m_videoID + ".mp4"))
        {
            uwr.downloadHandler = new DownloadHandlerBuffer();
            yield return uwr.SendWebRequest();
        }

        // The panel may have completed or closed while the request was pending.
        if (null == m_videoPlayer)
        {
            yield break;
        }
        m_videoPlayer.source = VideoSource.Url;
        m_videoPlayer.url = PathHelper.VideoPath + m_videoID + ".mp4";
        m_videoPlayer.Prepare();
    }

    void OnAppGetPause(bool pauseStatus)
    {
    }

    void PrepareCompleted(VideoPlayer videoPlayer)
    {
        // While the title is still shown the narration is running, and its timer starts playback
        // instead.
        if (!m_titleObj.activeSelf)
        {
            PlayFishVideo();
        }
    }

    void PlayFishVideo()
    {
        if (null == m_videoPlayer)
        {
            return;
        }
        // Records a PlayVideo event with two statistics helpers.
        DataStatisticsManager.SetPointData("PlayVideo", PointDataType.Guide, InterfaceType.PayInterface);
        YouMengManager.SetGuideData("PlayVideo");
        // Shown until OnUpdate sees the first frame.
        m_loadingEffect.SetActive(true);
        m_videoPlayer.Play();
        // Example: 1500 frames at 25 fps gives 60 s.
        m_totalVideoLength = m_videoPlayer.frameCount / m_videoPlayer.frameRate;
        m_progression.maxValue = m_totalVideoLength;
        m_lastCountTime = 0f;
        m_totalPlayTime = 0f;
        m_titleObj.SetActive(false);
        m_toolBar.SetActive(false);
        m_playBtn.SetActive(false);
    }

    void DateFormat()
    {
        // Only the Minutes and Seconds parts are shown, zero-padded to two digits: 75.9 s gives
        // 01:15, and 3725 s gives 02:05 because hours are dropped.
        System.TimeSpan span = new System.TimeSpan(0, 0, (int)m_videoPlayer.time);
        System.TimeSpan totalSpan = new System.TimeSpan(0, 0, (int)m_totalVideoLength);
        string currMin = (span.Minutes >= 10) ? (span.Minutes.ToString()) : ("0" + span.Minutes);
        string currSec = (span.Seconds >= 10) ? (span.Seconds.ToString()) : ("0" + span.Seconds);
        string totalMin = (totalSpan.Minutes >= 10) ? (totalSpan.Minutes.ToString()) : ("0" + totalSpan.Minutes);
        string totalSec = (totalSpan.Seconds >= 10) ? (totalSpan.Seconds.ToString()) : ("0" + totalSpan.Seconds);
        m_timeText.text = currMin + ":" + currSec + "/" + totalMin + ":" + totalSec;
    }

    /// <summary>
    /// 设置视频播放进度
    /// </summary>
    public void SetVideoProgression(float progression)
    {
        // Seeks to the slider's current value and resumes playing; from a paused state it also
        // hides the play button and toolbar.
        float tarTime = m_progression.value;
        m_videoPlayer.time = tarTime;
        if (m_videoPlayer.isPlaying)
        {
            m_videoPlayer.Play();
        }
        else
        {
            m_videoPlayer.Play();
            m_playBtn.SetActive(false);
            m_toolBar.SetActive(false);
        }
    }

    void OnChangeProgression()
    {
        SetVideoProgression(m_progression.value);
    }

    void OnClickPlayBtn(PointerEventData data)
    {
        if (null == m_videoPlayer)
        {
            return;
        }
        m_videoPlayer.Play();
        m_playBtn.SetActive(false);
        m_toolBar.SetActive(false);
    }

    /// <summary>
    /// Pausing brings back the play button and the toolbar with the slider.
    /// </summary>
    void OnClickScenePauseBtn(PointerEventData data)
    {
        if (null == m_videoPlayer)
        {
            return;
        }
        m_videoPlayer.Pause();
        m_playBtn.SetActive(true);
        m_toolBar.SetActive(true);
    }

    void OnClickCloseBtn(PointerEventData data)
    {
        // Plays the click sound from audio table entry 130001.
        EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg)
            , ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);

        // A first press only records the time and rocks the button to -90 degrees and back, 1.5 s
        // each way; a second press within 2.5 s stops the video, resumes the music and shows the
        // encyclopedia panel, hiding this one.
        if (Time.realtimeSinceStartup - m_backTimer < 2.5f)
        {
            OnVideoComplete();
            EventDispatcher.TriggerEvent("SettingEvent.ContinueMusic");
            var uidata = new UIData();
            uidata.needHidePanelList.Add(PanelType.PracticeVideoPanel);
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.EncyclopePanel, uidata);
        }
        else
        {
            m_backTimer = Time.realtimeSinceStartup;
            m_closeBtn.transform.DOLocalRotate(new Vector3(0, 0, -90), 1.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                m_closeBtn.transform.DOLocalRotate(Vector3.zero, 1.5f).SetEase(Ease.OutBack);
            });
        }
    }

    void EndReached(UnityEngine.Video.VideoPlayer vPlayer)
    {
        if (!m_bOver)
        {
            // Setting it here stops the TV confirm keys from toggling playback from now on.
            m_bOver = true;
        }
        m_videoPlayer.Pause();
        // OnVideoComplete clears the player field, so from here on the null-guarded handlers
        // return early.
        OnVideoComplete();
        m_playBtn.SetActive(true);
        EventDispatcher.TriggerEvent("SettingEvent.ContinueMusic");
    }

    /// <summary>
    /// Can be called again, as Destroy does after EndReached: a second call finds the field null
    /// and only assigns null again.
    /// </summary>
    public void OnVideoComplete()
    {
        if (m_videoPlayer != null)
        {
            m_videoPlayer.loopPointReached -= EndReached;
            m_videoPlayer.prepareCompleted -= PrepareCompleted;
            if (m_videoPlayer.isPlaying)
            {
                m_videoPlayer.Stop();
            }
        }
        m_videoPlayer = null;
    }

    public void OnPointerDown(PointerEventData data)
    {
        m_bAdjustVideo = true;
        // Pauses the slider sync in OnUpdate until release and the 0.8 s hold that follows it.
        m_bSkip = true;

        //暂停渔家视频
        m_videoPlayer.Pause();
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Seeks before clearing the drag flag, so OnUpdate cannot overwrite the slider value
        // first.
        OnChangeProgression();
        m_bAdjustVideo = false;
    }

    /// <summary>
    /// Plays intro sound 140011, then loads the English voice clip; its callback scales the title
    /// in and chains the voice lines, fade and timer that lead to PlayFishVideo.
    /// </summary>
    private void PlaySoundAndVideo()
    {
        EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140011).AudioName, AssetSuffixEnum.ogg)
                , ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140011).AbName);

        // Every read of length happens inside the load callback, after it has been set to the clip
        // length plus 0.05.
        float length = 3;
        var bean_en = ExcelParser.DataMgrBase<TopiceName_enMgr>.instance.GetDataById(m_topicBeanData.ID);
        var resMgr = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        resMgr.LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg), bean_en.VoiceAbname, clip_en => {
            length = clip_en.length + 0.05f;
            m_titleText.transform.DOScale(1,1).SetEase(Ease.Linear);
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(bean_en.Voice, AssetSuffixEnum.ogg), bean_en.VoiceAbname);

                // Example: a 2.3 s clip gives length 2.35, rounded up to 3 s, so 3000 ms before
                // the Chinese line.
                TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () => {
                    // Skips the Chinese voice and the video start if the panel is no longer
                    // active.
                    if (!GetActiveSelf())
                        return;
                    var bean_cn = ExcelParser.DataMgrBase<TopiceName_zh_CNMgr>.instance.GetDataById(m_topicBeanData.ID);
                    resMgr.LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname, clip_cn => {
                        length = clip_cn.length + 0.05f;
                        EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(bean_cn.Voice, AssetSuffixEnum.ogg), bean_cn.VoiceAbname);
                        // The title image fades out over the Chinese clip's length, then the video
                        // starts after that length rounded up to whole seconds.
                        m_titleObj.GetComponent<Image>().DOFade(0,length).SetEase(Ease.Linear);
                        TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () => {
                            PlayFishVideo();
                        });
                    });
                });
            }
            else
            {
                var bean_en1 = ExcelParser.DataMgrBase<TopiceName_enMgr>.instance.GetDataById(m_topicBeanData.ID);
                EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(bean_en1.Voice, AssetSuffixEnum.ogg), bean_en1.VoiceAbname);

                m_titleObj.GetComponent<Image>().DOFade(0, length).SetEase(Ease.Linear);
                // The cast applies before the multiply: a 2.3 s clip gives length 2.35, (uint)2.40
                // = 2, so 2000 ms.
                TimerHeap.AddTimer((uint)(length + 0.05f) * 1000, 0, () => {
                    PlayFishVideo();
                });
            }
        });
    }

}
