/*
 * Drives one task view. Init finds the video, title, star and six practice-entry objects and adds
 * a TaskItem to each entry. OnShow loads the topic row for an id, sets the title for the current
 * language, gives each entry its step, lights the stars earned on the video step and starts
 * preparing the video. Update copies the video texture into the RawImage while playback runs, and
 * tapping that image opens the video panel. Init must be called once before OnShow; OnShow needs
 * the entry list, so it cannot run after UnInit has set that list to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Video;
using Core;
using proxy;
using UI;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;

/// <summary>
/// taskd的item
/// </summary>
public class PracticeTaskItem : MonoBehaviour
{
    public int m_curTaskID = 0;
    public PracticeStep m_curStep = PracticeStep.None;

    public VideoPlayer m_videoPlayer;
    public RawImage m_rawImage;
    public Transform m_starBg;
    public GameObject m_rawMaskObj;

    public GameObject m_creature_1;
    public GameObject m_creature_2;
    public GameObject m_creature_3;
    public GameObject m_namePractice;
    public GameObject m_appearancePractice;
    public GameObject m_foodPractice;

    public LocalizedText m_disText;

    private string m_sTitle;
    
    private string m_videoID = string.Empty;
    private TopicBean m_topicBean;
    /// <summary>
    /// Init fixes the order as three creatures, then name, appearance and food; OnShow relies on
    /// this order when it maps an index to a step.
    /// </summary>
    private List<TaskItem> m_taskItemList = new List<TaskItem>();
    private List<TaskStar> m_taskStarList = new List<TaskStar>();

    
    public void Init()
    {
        m_rawImage = transform.Find("MovieBg/Mask/Capture").GetComponent<RawImage>();

        m_rawMaskObj = transform.Find("MovieBg/Mask/Image").gameObject;
        m_videoPlayer = transform.Find("MovieBg/VideoPlayer").GetComponent<VideoPlayer>();
        m_disText = transform.Find("DisText").GetComponent<LocalizedText>();

        m_creature_1 = transform.Find("Panel/Creature1").gameObject;
        m_creature_2 = transform.Find("Panel/Creature2").gameObject;
        m_creature_3 = transform.Find("Panel/Creature3").gameObject;
        m_namePractice = transform.Find("Panel/NamePractice").gameObject;
        m_appearancePractice = transform.Find("Panel/AppearancePractice").gameObject;
        m_foodPractice = transform.Find("Panel/FoodPractice").gameObject;
        m_starBg = transform.Find("MovieBg/starBg");

        // Three star slots; OnShow lights them up to the video step's earned count.
        m_taskStarList.Add(new TaskStar(transform.Find("MovieBg/star1").gameObject));
        m_taskStarList.Add(new TaskStar(transform.Find("MovieBg/star2").gameObject));
        m_taskStarList.Add(new TaskStar(transform.Find("MovieBg/star3").gameObject));

        EventTriggerListener.Get(m_rawImage.gameObject).onClick = OnClickVideoBtn; //视频随便点击
        // Clearing first keeps the list at exactly the six entries added below.
        m_taskItemList.Clear();

        TaskItem item1 = m_creature_1.AddComponent<TaskItem>();
        item1.Init();
        TaskItem item2 = m_creature_2.AddComponent<TaskItem>();
        item2.Init();
        TaskItem item3 = m_creature_3.AddComponent<TaskItem>();
        item3.Init();
        TaskItem item4 = m_namePractice.AddComponent<TaskItem>();
        item4.Init();
        TaskItem item5 = m_appearancePractice.AddComponent<TaskItem>();
        item5.Init();
        TaskItem item6 = m_foodPractice.AddComponent<TaskItem>();
        item6.Init();

        m_taskItemList.Add(item1);
        m_taskItemList.Add(item2);
        m_taskItemList.Add(item3);
        m_taskItemList.Add(item4);
        m_taskItemList.Add(item5);
        m_taskItemList.Add(item6);
    }

    public void UnInit()
    {
        for (int i = 0; i < m_taskItemList.Count; i++)
        {
            m_taskItemList[i].UnInit();
        }

        if (m_taskItemList != null)
        {
            m_taskItemList.Clear();
            m_taskItemList = null;
        }
    }

    public void OnShow(int id)
    {
        m_curTaskID = id;
        m_topicBean = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(m_curTaskID);
        // For an unknown id OnShow returns early, leaving the previous topic's title, entries,
        // stars and video in place.
        if (m_topicBean == null)
            return;
        // In this class the id string serves only as a non-empty marker, checked by
        // OnClickVideoBtn before it opens the video panel.
        m_videoID = m_topicBean.ID.ToString();

       
        // CN reads the Chinese name table and every other language reads the English one; both are
        // keyed by the task id.
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            m_sTitle = ExcelParser.DataMgrBase<TopiceName_zh_CNMgr>.instance.GetDataById(m_curTaskID).Name;
        }
        else
        {
            m_sTitle = ExcelParser.DataMgrBase<TopiceName_enMgr>.instance.GetDataById(m_curTaskID).Name;
        }        
        m_disText.SetLocalizationName(m_sTitle);

        // The mask covers the video image until Update sees a decoded frame.
        m_rawMaskObj.SetActive(true);

        for (int i = 0; i < m_taskItemList.Count; i++)
        {
            //第一个是看图训练
            m_taskItemList[i].OnShow(m_topicBean.ID, (PracticeStep)(i + 2));
        }
        //初始化
        for (int i = 0; i < m_taskStarList.Count; i++)
        {
            m_taskStarList[i].starIcon.SetActive(false);
            m_taskStarList[i].root.SetActive(false);
        }
        m_starBg.gameObject.SetActive(false);

        // The background appears once at least one star has been earned on the video step, and
        // slots are lit from the first up to that count.
        var maxStarCount = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().GetTargetPracticeMaxStar(m_curTaskID,PracticeStep.Video);
        if (maxStarCount >= 1)
        {
            m_starBg.gameObject.SetActive(true);
        }
        for (int i = 0; i < maxStarCount; i++)
        {
            if (i > 3) continue;
            m_taskStarList[i].root.SetActive(true);
            m_taskStarList[i].starIcon.SetActive(true);
        }
        //视频
        TSingletonM<Main>.GetInstance().StartCoroutine(PlayVideo());
    }

    public void Update()
    {
        // While playing, the image is shown, and once the frame index is non-negative the mask is
        // hidden and the tint is reset to white. The current video texture is then copied in on
        // every frame.
        if (m_videoPlayer != null && m_videoPlayer.isPlaying)
        {
            if (!m_rawImage.gameObject.activeSelf)
                m_rawImage.gameObject.SetActive(true);

            if (m_videoPlayer.frame >= 0)
            {
                if (m_rawMaskObj.activeSelf)
                    m_rawMaskObj.SetActive(false);

                if (m_rawImage.color != Color.white)
                    m_rawImage.color = Color.white;
            }

            m_rawImage.texture = m_videoPlayer.texture;
        }
    }

    public void Destroy()
    {
        if(m_videoPlayer != null && m_videoPlayer.isPlaying)
        {
            m_videoPlayer.Stop();
        }
    }

    void OnClickVideoBtn(PointerEventData data)
    {
        if (string.IsNullOrEmpty(m_videoID))
            return;

        // The proxy state is set to the video step before the panel opens; the task id is the only
        // payload element.
        TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().SetPracticeState(PracticeStep.Video);
        var uiData = new UIData();
        uiData.data = new object[] { m_curTaskID};
        EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.PracticeVideoPanel, uiData);
    }

	IEnumerator PlayVideo()
	{
		// Play is started from the prepareCompleted event, so it waits until preparation finishes;
		// the coroutine itself ends right after calling Prepare.
		m_videoPlayer.prepareCompleted += PrepareCompleted;
		m_videoPlayer.Prepare();
        yield break;
    }

    private void PrepareCompleted(VideoPlayer videoPlayer)
    {
        m_videoPlayer.Play();
    }
}
