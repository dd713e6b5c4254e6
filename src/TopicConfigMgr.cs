using System.Collections.Generic;
using ExcelParser;

/// <summary>
/// The topic rows of the practice flow and the backgrounds they name, taken from the Topic table.
/// </summary>
public class TopicConfigMgr
{
    private Dictionary<int, TopicBean> m_topicDic = new Dictionary<int, TopicBean>();

    public void Init()
    {
        m_topicDic.Clear();
        foreach (IDataBean bean in TopicMgr.instance.idDataDic.Values)
        {
            TopicBean topic = (TopicBean)bean;
            m_topicDic[topic.ID] = topic;
        }
    }

    public void Destroy()
    {
        m_topicDic.Clear();
    }

    public TopicBean GetCurrentTopicConf(int topicId)
    {
        TopicBean topic;
        m_topicDic.TryGetValue(topicId, out topic);
        return topic;
    }

    public string GetTopicBg(int topicId, out string abName)
    {
        TopicBean topic = GetCurrentTopicConf(topicId);
        abName = topic != null ? topic.BackgroundABname : string.Empty;
        return topic != null ? topic.Background.Split(',')[0] : string.Empty;
    }

    public string GetVideoBg(int topicId, out string abName)
    {
        TopicBean topic = GetCurrentTopicConf(topicId);
        abName = topic != null ? topic.VideoBgABname : string.Empty;
        return topic != null ? topic.VideoBg : string.Empty;
    }

    /// <summary>
    /// Background of one game of the topic: one of the topic's comma-separated backgrounds, at random.
    /// </summary>
    public string GetRandomGameBg(int gameId, int topicId, out string abName)
    {
        TopicBean topic = GetCurrentTopicConf(topicId);
        abName = topic != null ? topic.BackgroundABname : string.Empty;
        if (topic == null)
            return string.Empty;
        string[] bgs = topic.Background.Split(',');
        return bgs[UnityEngine.Random.Range(0, bgs.Length)];
    }
}
