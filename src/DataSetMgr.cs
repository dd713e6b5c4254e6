/*
 * Loads a fixed set of table data files through one manager per table, in batches of at most ten,
 * and tells the caller once every table has reported back. InitDataTab marks each table name as
 * not loaded, queues the matching manager singletons and starts the StartLoad coroutine on the
 * Main singleton. StartLoad starts the front batch. __LoadFileCallback counts replies, drops a
 * finished batch, starts the next one, and runs the stored callback once every name is flagged
 * true. Release clears the flags and releases each manager's data, and all state is static and
 * shared by every caller.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds no instance state: every member is static, so flags, queue and counters left by one load
/// are exactly what the next InitDataTab, Release or late reply sees.
/// </summary>
public class DataSetMgr
{
    /// <summary>
    /// 数据文件所在的文件夹
    /// </summary>
    public static string prePath = null;
    public static string password = null;
private static System.Action<string, bool> amq;

    /// <summary>
    /// Maps each table name, without file extension, to whether its file has reported back.
    /// InitDataTab sets every entry to false and __LoadFileCallback sets the reported one to true.
    /// The finish test passes only when no false value is left. Keys use the default ordinal,
    /// case-sensitive string comparer.
    /// </summary>
    static private Dictionary<string, bool> m_loadingFileList = new Dictionary<string, bool>();

    /// <summary>
    /// Set by InitDataTab and run at most once per load, when all flags are true, then set back to
    /// null. A null value means either that the caller passed none or that the notice has already
    /// been given.
    /// </summary>
    static private System.Action m_finishCallback = null;

    /// <summary>
    /// Starts loading all tables and keeps callback for the end of the load. It returns before any
    /// file is read, because the first batch starts on a later frame through StartLoad and
    /// completion is reported only through callback. The flags have to be reset before the
    /// coroutine starts, which is why the dictionary work comes first and StartCoroutine is the
    /// last step.
    /// </summary>
    public static void InitDataTab(System.Action callback)
    {
// Replaces any callback still stored from an earlier call. A null callback is accepted, and in
// that case the finish block in __LoadFileCallback, including the bundle unload, does not run for
// this load.
m_finishCallback = callback;
        // Each block below adds a table name as false, or sets it back to false if an earlier load
        // left it true. Without the reset, names finished in a previous load would already count
        // as done, and the finish test could pass before this load's files report. The name must
        // equal what the manager later reports, minus the extension.
        if(!m_loadingFileList.ContainsKey("OceanMonsterQuestionText_en"))
        {
            m_loadingFileList.Add("OceanMonsterQuestionText_en", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterQuestionText_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonsterQuestionText_zh_CN"))
        {
            m_loadingFileList.Add("OceanMonsterQuestionText_zh_CN", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterQuestionText_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonsterQuestionLevel"))
        {
            m_loadingFileList.Add("OceanMonsterQuestionLevel", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterQuestionLevel"] = false;
        }

        if(!m_loadingFileList.ContainsKey("AudioFiles"))
        {
            m_loadingFileList.Add("AudioFiles", false);
        }
        else
        {
            m_loadingFileList["AudioFiles"] = false;
        }

        if(!m_loadingFileList.ContainsKey("LastName_zh_CN"))
        {
            m_loadingFileList.Add("LastName_zh_CN", false);
        }
        else
        {
            m_loadingFileList["LastName_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("FirstName_zh_CN"))
        {
            m_loadingFileList.Add("FirstName_zh_CN", false);
        }
        else
        {
            m_loadingFileList["FirstName_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("LastName_en"))
        {
            m_loadingFileList.Add("LastName_en", false);
        }
        else
        {
            m_loadingFileList["LastName_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("FirstName_en"))
        {
            m_loadingFileList.Add("FirstName_en", false);
        }
        else
        {
            m_loadingFileList["FirstName_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("ErrorCode_en"))
        {
            m_loadingFileList.Add("ErrorCode_en", false);
        }
        else
        {
            m_loadingFileList["ErrorCode_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("ErrorCode_zh_CN"))
        {
            m_loadingFileList.Add("ErrorCode_zh_CN", false);
        }
        else
        {
            m_loadingFileList["ErrorCode_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("gift_package"))
        {
            m_loadingFileList.Add("gift_package", false);
        }
        else
        {
            m_loadingFileList["gift_package"] = false;
        }

        if(!m_loadingFileList.ContainsKey("item"))
        {
            m_loadingFileList.Add("item", false);
        }
        else
        {
            m_loadingFileList["item"] = false;
        }

        // Keys are compared exactly, so this name's uppercase suffix has to match the case of the
        // reported file name. A manager reporting a differently cased name would leave this entry
        // false and hold back the finish callback.
        if(!m_loadingFileList.ContainsKey("CommonVoice_EN"))
        {
            m_loadingFileList.Add("CommonVoice_EN", false);
        }
        else
        {
            m_loadingFileList["CommonVoice_EN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("CommonVoice_zh_CN"))
        {
            m_loadingFileList.Add("CommonVoice_zh_CN", false);
        }
        else
        {
            m_loadingFileList["CommonVoice_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Vehicle_en"))
        {
            m_loadingFileList.Add("Vehicle_en", false);
        }
        else
        {
            m_loadingFileList["Vehicle_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Vehicle_zh_CN"))
        {
            m_loadingFileList.Add("Vehicle_zh_CN", false);
        }
        else
        {
            m_loadingFileList["Vehicle_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("VehicleBase"))
        {
            m_loadingFileList.Add("VehicleBase", false);
        }
        else
        {
            m_loadingFileList["VehicleBase"] = false;
        }

        if(!m_loadingFileList.ContainsKey("word_plane"))
        {
            m_loadingFileList.Add("word_plane", false);
        }
        else
        {
            m_loadingFileList["word_plane"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Questions_en"))
        {
            m_loadingFileList.Add("Questions_en", false);
        }
        else
        {
            m_loadingFileList["Questions_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Questions_cn"))
        {
            m_loadingFileList.Add("Questions_cn", false);
        }
        else
        {
            m_loadingFileList["Questions_cn"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Animal_pair"))
        {
            m_loadingFileList.Add("Animal_pair", false);
        }
        else
        {
            m_loadingFileList["Animal_pair"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Animal_star"))
        {
            m_loadingFileList.Add("Animal_star", false);
        }
        else
        {
            m_loadingFileList["Animal_star"] = false;
        }

        if(!m_loadingFileList.ContainsKey("TopiceName_en"))
        {
            m_loadingFileList.Add("TopiceName_en", false);
        }
        else
        {
            m_loadingFileList["TopiceName_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("TopiceName_zh_CN"))
        {
            m_loadingFileList.Add("TopiceName_zh_CN", false);
        }
        else
        {
            m_loadingFileList["TopiceName_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Topic"))
        {
            m_loadingFileList.Add("Topic", false);
        }
        else
        {
            m_loadingFileList["Topic"] = false;
        }

        if(!m_loadingFileList.ContainsKey("word_train"))
        {
            m_loadingFileList.Add("word_train", false);
        }
        else
        {
            m_loadingFileList["word_train"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Word_balloon"))
        {
            m_loadingFileList.Add("Word_balloon", false);
        }
        else
        {
            m_loadingFileList["Word_balloon"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Animal_puzzle"))
        {
            m_loadingFileList.Add("Animal_puzzle", false);
        }
        else
        {
            m_loadingFileList["Animal_puzzle"] = false;
        }

        if(!m_loadingFileList.ContainsKey("word_ball"))
        {
            m_loadingFileList.Add("word_ball", false);
        }
        else
        {
            m_loadingFileList["word_ball"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Reward_New"))
        {
            m_loadingFileList.Add("Reward_New", false);
        }
        else
        {
            m_loadingFileList["Reward_New"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Word_WhacAMole"))
        {
            m_loadingFileList.Add("Word_WhacAMole", false);
        }
        else
        {
            m_loadingFileList["Word_WhacAMole"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Word_cn"))
        {
            m_loadingFileList.Add("Word_cn", false);
        }
        else
        {
            m_loadingFileList["Word_cn"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Word"))
        {
            m_loadingFileList.Add("Word", false);
        }
        else
        {
            m_loadingFileList["Word"] = false;
        }

        if(!m_loadingFileList.ContainsKey("RoleBase"))
        {
            m_loadingFileList.Add("RoleBase", false);
        }
        else
        {
            m_loadingFileList["RoleBase"] = false;
        }

        if(!m_loadingFileList.ContainsKey("shop"))
        {
            m_loadingFileList.Add("shop", false);
        }
        else
        {
            m_loadingFileList["shop"] = false;
        }

        if(!m_loadingFileList.ContainsKey("ChatContent_EN"))
        {
            m_loadingFileList.Add("ChatContent_EN", false);
        }
        else
        {
            m_loadingFileList["ChatContent_EN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("ChatContent_CN"))
        {
            m_loadingFileList.Add("ChatContent_CN", false);
        }
        else
        {
            m_loadingFileList["ChatContent_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("ChatScene"))
        {
            m_loadingFileList.Add("ChatScene", false);
        }
        else
        {
            m_loadingFileList["ChatScene"] = false;
        }

        if(!m_loadingFileList.ContainsKey("SceneClothes"))
        {
            m_loadingFileList.Add("SceneClothes", false);
        }
        else
        {
            m_loadingFileList["SceneClothes"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Clothes"))
        {
            m_loadingFileList.Add("Clothes", false);
        }
        else
        {
            m_loadingFileList["Clothes"] = false;
        }

        if(!m_loadingFileList.ContainsKey("LevelExp"))
        {
            m_loadingFileList.Add("LevelExp", false);
        }
        else
        {
            m_loadingFileList["LevelExp"] = false;
        }

        // Names are used as they stand here; the finish test depends only on each one matching the
        // reported file name, whatever its spelling.
        if(!m_loadingFileList.ContainsKey("Konwledge_Reword"))
        {
            m_loadingFileList.Add("Konwledge_Reword", false);
        }
        else
        {
            m_loadingFileList["Konwledge_Reword"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Knowledge_fall"))
        {
            m_loadingFileList.Add("Knowledge_fall", false);
        }
        else
        {
            m_loadingFileList["Knowledge_fall"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Knowledge_EN"))
        {
            m_loadingFileList.Add("Knowledge_EN", false);
        }
        else
        {
            m_loadingFileList["Knowledge_EN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Knowledge_CN"))
        {
            m_loadingFileList.Add("Knowledge_CN", false);
        }
        else
        {
            m_loadingFileList["Knowledge_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Knowledgetype"))
        {
            m_loadingFileList.Add("Knowledgetype", false);
        }
        else
        {
            m_loadingFileList["Knowledgetype"] = false;
        }

        if(!m_loadingFileList.ContainsKey("ChannelRes"))
        {
            m_loadingFileList.Add("ChannelRes", false);
        }
        else
        {
            m_loadingFileList["ChannelRes"] = false;
        }

        if(!m_loadingFileList.ContainsKey("DeepseaBosssCountDown"))
        {
            m_loadingFileList.Add("DeepseaBosssCountDown", false);
        }
        else
        {
            m_loadingFileList["DeepseaBosssCountDown"] = false;
        }

        if(!m_loadingFileList.ContainsKey("DeepseaQuestions"))
        {
            m_loadingFileList.Add("DeepseaQuestions", false);
        }
        else
        {
            m_loadingFileList["DeepseaQuestions"] = false;
        }

        if(!m_loadingFileList.ContainsKey("DeepseaBossAnswerScore"))
        {
            m_loadingFileList.Add("DeepseaBossAnswerScore", false);
        }
        else
        {
            m_loadingFileList["DeepseaBossAnswerScore"] = false;
        }

        if(!m_loadingFileList.ContainsKey("DeepseaBossBotAI"))
        {
            m_loadingFileList.Add("DeepseaBossBotAI", false);
        }
        else
        {
            m_loadingFileList["DeepseaBossBotAI"] = false;
        }

        if(!m_loadingFileList.ContainsKey("DeepseaMatch"))
        {
            m_loadingFileList.Add("DeepseaMatch", false);
        }
        else
        {
            m_loadingFileList["DeepseaMatch"] = false;
        }

        if(!m_loadingFileList.ContainsKey("DeepseaBoss"))
        {
            m_loadingFileList.Add("DeepseaBoss", false);
        }
        else
        {
            m_loadingFileList["DeepseaBoss"] = false;
        }

        if(!m_loadingFileList.ContainsKey("VehicleSchool"))
        {
            m_loadingFileList.Add("VehicleSchool", false);
        }
        else
        {
            m_loadingFileList["VehicleSchool"] = false;
        }

        if(!m_loadingFileList.ContainsKey("StaticSchool"))
        {
            m_loadingFileList.Add("StaticSchool", false);
        }
        else
        {
            m_loadingFileList["StaticSchool"] = false;
        }

        if(!m_loadingFileList.ContainsKey("FishSchool"))
        {
            m_loadingFileList.Add("FishSchool", false);
        }
        else
        {
            m_loadingFileList["FishSchool"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanCreatureDes_en"))
        {
            m_loadingFileList.Add("OceanCreatureDes_en", false);
        }
        else
        {
            m_loadingFileList["OceanCreatureDes_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanCreatureDes_zh_CN"))
        {
            m_loadingFileList.Add("OceanCreatureDes_zh_CN", false);
        }
        else
        {
            m_loadingFileList["OceanCreatureDes_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanCreatureArea"))
        {
            m_loadingFileList.Add("OceanCreatureArea", false);
        }
        else
        {
            m_loadingFileList["OceanCreatureArea"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanCreatureReward"))
        {
            m_loadingFileList.Add("OceanCreatureReward", false);
        }
        else
        {
            m_loadingFileList["OceanCreatureReward"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanCreature"))
        {
            m_loadingFileList.Add("OceanCreature", false);
        }
        else
        {
            m_loadingFileList["OceanCreature"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Rubbish_EN"))
        {
            m_loadingFileList.Add("Rubbish_EN", false);
        }
        else
        {
            m_loadingFileList["Rubbish_EN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Rubbish_CN"))
        {
            m_loadingFileList.Add("Rubbish_CN", false);
        }
        else
        {
            m_loadingFileList["Rubbish_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("RubbishBox"))
        {
            m_loadingFileList.Add("RubbishBox", false);
        }
        else
        {
            m_loadingFileList["RubbishBox"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanGameRushOrder"))
        {
            m_loadingFileList.Add("OceanGameRushOrder", false);
        }
        else
        {
            m_loadingFileList["OceanGameRushOrder"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanGameRush"))
        {
            m_loadingFileList.Add("OceanGameRush", false);
        }
        else
        {
            m_loadingFileList["OceanGameRush"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanGameConfig"))
        {
            m_loadingFileList.Add("OceanGameConfig", false);
        }
        else
        {
            m_loadingFileList["OceanGameConfig"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanGameReward"))
        {
            m_loadingFileList.Add("OceanGameReward", false);
        }
        else
        {
            m_loadingFileList["OceanGameReward"] = false;
        }

        if(!m_loadingFileList.ContainsKey("TopicReward"))
        {
            m_loadingFileList.Add("TopicReward", false);
        }
        else
        {
            m_loadingFileList["TopicReward"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanGameQuestion"))
        {
            m_loadingFileList.Add("OceanGameQuestion", false);
        }
        else
        {
            m_loadingFileList["OceanGameQuestion"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanGameBotAI"))
        {
            m_loadingFileList.Add("OceanGameBotAI", false);
        }
        else
        {
            m_loadingFileList["OceanGameBotAI"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanGameMatch"))
        {
            m_loadingFileList.Add("OceanGameMatch", false);
        }
        else
        {
            m_loadingFileList["OceanGameMatch"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanGame"))
        {
            m_loadingFileList.Add("OceanGame", false);
        }
        else
        {
            m_loadingFileList["OceanGame"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonsterTime"))
        {
            m_loadingFileList.Add("OceanMonsterTime", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterTime"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonsterCountDown"))
        {
            m_loadingFileList.Add("OceanMonsterCountDown", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterCountDown"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonsterReward"))
        {
            m_loadingFileList.Add("OceanMonsterReward", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterReward"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonsterAnswerScore"))
        {
            m_loadingFileList.Add("OceanMonsterAnswerScore", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterAnswerScore"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonsterBotAI"))
        {
            m_loadingFileList.Add("OceanMonsterBotAI", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterBotAI"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonsterMatch"))
        {
            m_loadingFileList.Add("OceanMonsterMatch", false);
        }
        else
        {
            m_loadingFileList["OceanMonsterMatch"] = false;
        }

        if(!m_loadingFileList.ContainsKey("OceanMonster"))
        {
            m_loadingFileList.Add("OceanMonster", false);
        }
        else
        {
            m_loadingFileList["OceanMonster"] = false;
        }

        if(!m_loadingFileList.ContainsKey("activity_h5"))
        {
            m_loadingFileList.Add("activity_h5", false);
        }
        else
        {
            m_loadingFileList["activity_h5"] = false;
        }

        if(!m_loadingFileList.ContainsKey("activity"))
        {
            m_loadingFileList.Add("activity", false);
        }
        else
        {
            m_loadingFileList["activity"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Task"))
        {
            m_loadingFileList.Add("Task", false);
        }
        else
        {
            m_loadingFileList["Task"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Represent_EN"))
        {
            m_loadingFileList.Add("Represent_EN", false);
        }
        else
        {
            m_loadingFileList["Represent_EN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Represent_CN"))
        {
            m_loadingFileList.Add("Represent_CN", false);
        }
        else
        {
            m_loadingFileList["Represent_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("BotAvatar"))
        {
            m_loadingFileList.Add("BotAvatar", false);
        }
        else
        {
            m_loadingFileList["BotAvatar"] = false;
        }

        if(!m_loadingFileList.ContainsKey("BotName_zh_CN"))
        {
            m_loadingFileList.Add("BotName_zh_CN", false);
        }
        else
        {
            m_loadingFileList["BotName_zh_CN"] = false;
        }

        if(!m_loadingFileList.ContainsKey("BotName_en"))
        {
            m_loadingFileList.Add("BotName_en", false);
        }
        else
        {
            m_loadingFileList["BotName_en"] = false;
        }

        if(!m_loadingFileList.ContainsKey("UpdateURL"))
        {
            m_loadingFileList.Add("UpdateURL", false);
        }
        else
        {
            m_loadingFileList["UpdateURL"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Englishtopic"))
        {
            m_loadingFileList.Add("Englishtopic", false);
        }
        else
        {
            m_loadingFileList["Englishtopic"] = false;
        }

        if(!m_loadingFileList.ContainsKey("WexinAppInfo"))
        {
            m_loadingFileList.Add("WexinAppInfo", false);
        }
        else
        {
            m_loadingFileList["WexinAppInfo"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Guide"))
        {
            m_loadingFileList.Add("Guide", false);
        }
        else
        {
            m_loadingFileList["Guide"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Advertising"))
        {
            m_loadingFileList.Add("Advertising", false);
        }
        else
        {
            m_loadingFileList["Advertising"] = false;
        }

        if(!m_loadingFileList.ContainsKey("ParentCenter"))
        {
            m_loadingFileList.Add("ParentCenter", false);
        }
        else
        {
            m_loadingFileList["ParentCenter"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Map"))
        {
            m_loadingFileList.Add("Map", false);
        }
        else
        {
            m_loadingFileList["Map"] = false;
        }

        if(!m_loadingFileList.ContainsKey("HandbookGlobal"))
        {
            m_loadingFileList.Add("HandbookGlobal", false);
        }
        else
        {
            m_loadingFileList["HandbookGlobal"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Handbook"))
        {
            m_loadingFileList.Add("Handbook", false);
        }
        else
        {
            m_loadingFileList["Handbook"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Trail_New"))
        {
            m_loadingFileList.Add("Trail_New", false);
        }
        else
        {
            m_loadingFileList["Trail_New"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Ware_android"))
        {
            m_loadingFileList.Add("Ware_android", false);
        }
        else
        {
            m_loadingFileList["Ware_android"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Trail"))
        {
            m_loadingFileList.Add("Trail", false);
        }
        else
        {
            m_loadingFileList["Trail"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Ware"))
        {
            m_loadingFileList.Add("Ware", false);
        }
        else
        {
            m_loadingFileList["Ware"] = false;
        }

        if(!m_loadingFileList.ContainsKey("MatchList"))
        {
            m_loadingFileList.Add("MatchList", false);
        }
        else
        {
            m_loadingFileList["MatchList"] = false;
        }

        if(!m_loadingFileList.ContainsKey("CreateRole"))
        {
            m_loadingFileList.Add("CreateRole", false);
        }
        else
        {
            m_loadingFileList["CreateRole"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Globalconfig"))
        {
            m_loadingFileList.Add("Globalconfig", false);
        }
        else
        {
            m_loadingFileList["Globalconfig"] = false;
        }

        if(!m_loadingFileList.ContainsKey("Msg_en"))
        {
            m_loadingFileList.Add("Msg_en", false);
        }
        else
        {
            m_loadingFileList["Msg_en"] = false;
        }

        // After this last block the dictionary holds 106 names when it started empty or was filled
        // only by earlier calls. All 106 must report before the finish test passes.
        if(!m_loadingFileList.ContainsKey("Msg_zh_CN"))
        {
            m_loadingFileList.Add("Msg_zh_CN", false);
        }
        else
        {
            m_loadingFileList["Msg_zh_CN"] = false;
        }

        
        // Queues each table's manager singleton in the same order as the names above. StartLoad
        // and __LoadFileCallback treat this list as first-in first-out: they load from the front
        // and remove a whole batch from the front once all its replies are in. Entries are removed
        // only by __LoadFileCallback.
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterQuestionText_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterQuestionText_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterQuestionLevelMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<AudioFilesMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<LastName_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<FirstName_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<LastName_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<FirstName_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<ErrorCode_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<ErrorCode_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<gift_packageMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<itemMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<CommonVoice_ENMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<CommonVoice_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Vehicle_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Vehicle_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<VehicleBaseMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<word_planeMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Questions_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Questions_cnMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Animal_pairMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Animal_starMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<TopiceName_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<TopiceName_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<TopicMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<word_trainMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Word_balloonMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Animal_puzzleMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<word_ballMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Reward_NewMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Word_WhacAMoleMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Word_cnMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<WordMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<RoleBaseMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<shopMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<ChatContent_ENMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<ChatContent_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<ChatSceneMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<SceneClothesMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<ClothesMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<LevelExpMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Konwledge_RewordMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Knowledge_fallMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<KnowledgetypeMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<ChannelResMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<DeepseaBosssCountDownMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<DeepseaQuestionsMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<DeepseaBossAnswerScoreMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<DeepseaBossBotAIMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<DeepseaMatchMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<DeepseaBossMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<VehicleSchoolMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<StaticSchoolMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<FishSchoolMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanCreatureAreaMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanCreatureRewardMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanCreatureMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Rubbish_ENMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<RubbishBoxMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanGameRushOrderMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanGameRushMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanGameConfigMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanGameRewardMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<TopicRewardMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanGameQuestionMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanGameBotAIMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanGameMatchMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanGameMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterTimeMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterCountDownMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterRewardMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterAnswerScoreMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterBotAIMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterMatchMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<OceanMonsterMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<activity_h5Mgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<activityMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<TaskMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Represent_ENMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Represent_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<BotAvatarMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<BotName_zh_CNMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<BotName_enMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<UpdateURLMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<EnglishtopicMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<WexinAppInfoMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<GuideMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<AdvertisingMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<ParentCenterMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<MapMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<HandbookGlobalMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<HandbookMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Trail_NewMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Ware_androidMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<TrailMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<WareMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<MatchListMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<CreateRoleMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<GlobalconfigMgr>.instance);
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Msg_enMgr>.instance);
        // If the queue was empty before this call, it now holds 106 managers. With maxLoadCount at
        // 10 that makes ten batches of 10 and a last batch of 6.
        dataMgrBaseList.Add(ExcelParser.DataMgrBase<Msg_zh_CNMgr>.instance);
        // Runs StartLoad as a Unity coroutine hosted by the Main singleton, so loading continues
        // after InitDataTab returns and advances only while that host runs coroutines.
        Core.TSingletonM<Main>.GetInstance().StartCoroutine(StartLoad());
    }

    /// <summary>
    /// Starts the batch at the front of dataMgrBaseList, the first min(queue length, maxLoadCount)
    /// managers, each given prePath and __LoadFileCallback. It removes nothing; __LoadFileCallback
    /// does that once the whole batch has reported, so the front of the list is always the batch in
    /// flight.
    /// </summary>
    static IEnumerator StartLoad()
    {
        // Waits one frame before reading the queue. When __LoadFileCallback starts the next batch,
        // this keeps the new LoadDataFile calls out of the callback that just finished the
        // previous batch.
        yield return 0;

        int maxdatanum = dataMgrBaseList.Count;
        // Batch size is the smaller of the queue length and maxLoadCount. With 106 queued and a
        // cap of 10 the first batch is 10; with 6 left it is 6. An empty queue gives 0, and the
        // loop starts nothing.
        int loadCount = maxdatanum >= maxLoadCount ? maxLoadCount : maxdatanum;

        for (int i = 0; i < loadCount; ++i)
        {
            // Indexes from the front without removing, so entries 0 to loadCount-1 are exactly the
            // batch that __LoadFileCallback later removes.
            dataMgrBaseList[i].LoadDataFile(prePath, __LoadFileCallback);
        }
    }

    /// <summary>
    /// Managers still to load or still in flight. InitDataTab fills it and __LoadFileCallback
    /// drains it one batch at a time.
    /// </summary>
    static List<IDataMgrBase> dataMgrBaseList = new List<IDataMgrBase>();
    /// <summary>
    /// Upper bound on managers started per batch. StartLoad and __LoadFileCallback each recompute
    /// the batch size from it, so changing it while a batch is in flight would make the removal
    /// count differ from the number started.
    /// </summary>
    static int maxLoadCount = 10;
    /// <summary>
    /// Replies received for the current batch, set back to 0 when the batch is removed. The batch
    /// logic counts calls rather than names, so it relies on each started load reporting exactly
    /// once; a missing reply stalls the queue and an extra one ends a batch early.
    /// </summary>
    static int curLoadCount = 0;
    static int totalLoadedCount = 0;

    /// <summary>
    /// Drops the loaded table data by clearing the completion flags and calling Release on each
    /// manager singleton. It leaves dataMgrBaseList, curLoadCount and m_finishCallback unchanged,
    /// so a load still in flight keeps its queue and counter. A following InitDataTab re-adds all
    /// names because the dictionary is empty.
    /// </summary>
    public static void Release()
    {
        // With the dictionary empty, the finish scan in __LoadFileCallback finds no false value. A
        // reply that arrives while m_finishCallback is still set would therefore run that
        // callback.
        m_loadingFileList.Clear();
		// Each manager is reached through its singleton rather than through dataMgrBaseList, so
		// managers already removed from the queue after loading are released as well.
		ExcelParser.DataMgrBase<OceanMonsterQuestionText_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterQuestionText_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterQuestionLevelMgr>.instance.Release();
        ExcelParser.DataMgrBase<AudioFilesMgr>.instance.Release();
        ExcelParser.DataMgrBase<LastName_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<FirstName_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<LastName_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<FirstName_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<ErrorCode_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<ErrorCode_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<gift_packageMgr>.instance.Release();
        ExcelParser.DataMgrBase<itemMgr>.instance.Release();
        ExcelParser.DataMgrBase<CommonVoice_ENMgr>.instance.Release();
        ExcelParser.DataMgrBase<CommonVoice_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<Vehicle_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<Vehicle_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<VehicleBaseMgr>.instance.Release();
        ExcelParser.DataMgrBase<word_planeMgr>.instance.Release();
        ExcelParser.DataMgrBase<Questions_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<Questions_cnMgr>.instance.Release();
        ExcelParser.DataMgrBase<Animal_pairMgr>.instance.Release();
        ExcelParser.DataMgrBase<Animal_starMgr>.instance.Release();
        ExcelParser.DataMgrBase<TopiceName_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<TopiceName_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<TopicMgr>.instance.Release();
        ExcelParser.DataMgrBase<word_trainMgr>.instance.Release();
        ExcelParser.DataMgrBase<Word_balloonMgr>.instance.Release();
        ExcelParser.DataMgrBase<Animal_puzzleMgr>.instance.Release();
        ExcelParser.DataMgrBase<word_ballMgr>.instance.Release();
        ExcelParser.DataMgrBase<Reward_NewMgr>.instance.Release();
        ExcelParser.DataMgrBase<Word_WhacAMoleMgr>.instance.Release();
        ExcelParser.DataMgrBase<Word_cnMgr>.instance.Release();
        ExcelParser.DataMgrBase<WordMgr>.instance.Release();
        ExcelParser.DataMgrBase<RoleBaseMgr>.instance.Release();
        ExcelParser.DataMgrBase<shopMgr>.instance.Release();
        ExcelParser.DataMgrBase<ChatContent_ENMgr>.instance.Release();
        ExcelParser.DataMgrBase<ChatContent_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<ChatSceneMgr>.instance.Release();
        ExcelParser.DataMgrBase<SceneClothesMgr>.instance.Release();
        ExcelParser.DataMgrBase<ClothesMgr>.instance.Release();
        ExcelParser.DataMgrBase<LevelExpMgr>.instance.Release();
        ExcelParser.DataMgrBase<Konwledge_RewordMgr>.instance.Release();
        ExcelParser.DataMgrBase<Knowledge_fallMgr>.instance.Release();
        ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.Release();
        ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<KnowledgetypeMgr>.instance.Release();
        ExcelParser.DataMgrBase<ChannelResMgr>.instance.Release();
        ExcelParser.DataMgrBase<DeepseaBosssCountDownMgr>.instance.Release();
        ExcelParser.DataMgrBase<DeepseaQuestionsMgr>.instance.Release();
        ExcelParser.DataMgrBase<DeepseaBossAnswerScoreMgr>.instance.Release();
        ExcelParser.DataMgrBase<DeepseaBossBotAIMgr>.instance.Release();
        ExcelParser.DataMgrBase<DeepseaMatchMgr>.instance.Release();
        ExcelParser.DataMgrBase<DeepseaBossMgr>.instance.Release();
        ExcelParser.DataMgrBase<VehicleSchoolMgr>.instance.Release();
        ExcelParser.DataMgrBase<StaticSchoolMgr>.instance.Release();
        ExcelParser.DataMgrBase<FishSchoolMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanCreatureAreaMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanCreatureRewardMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.Release();
        ExcelParser.DataMgrBase<Rubbish_ENMgr>.instance.Release();
        ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<RubbishBoxMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanGameRushOrderMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanGameRushMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanGameConfigMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanGameRewardMgr>.instance.Release();
        ExcelParser.DataMgrBase<TopicRewardMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanGameQuestionMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanGameBotAIMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanGameMatchMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanGameMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterTimeMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterCountDownMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterRewardMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterAnswerScoreMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterBotAIMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterMatchMgr>.instance.Release();
        ExcelParser.DataMgrBase<OceanMonsterMgr>.instance.Release();
        ExcelParser.DataMgrBase<activity_h5Mgr>.instance.Release();
        ExcelParser.DataMgrBase<activityMgr>.instance.Release();
        ExcelParser.DataMgrBase<TaskMgr>.instance.Release();
        ExcelParser.DataMgrBase<Represent_ENMgr>.instance.Release();
        ExcelParser.DataMgrBase<Represent_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<BotAvatarMgr>.instance.Release();
        ExcelParser.DataMgrBase<BotName_zh_CNMgr>.instance.Release();
        ExcelParser.DataMgrBase<BotName_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<UpdateURLMgr>.instance.Release();
        ExcelParser.DataMgrBase<EnglishtopicMgr>.instance.Release();
        ExcelParser.DataMgrBase<WexinAppInfoMgr>.instance.Release();
        ExcelParser.DataMgrBase<GuideMgr>.instance.Release();
        ExcelParser.DataMgrBase<AdvertisingMgr>.instance.Release();
        ExcelParser.DataMgrBase<ParentCenterMgr>.instance.Release();
        ExcelParser.DataMgrBase<MapMgr>.instance.Release();
        ExcelParser.DataMgrBase<HandbookGlobalMgr>.instance.Release();
        ExcelParser.DataMgrBase<HandbookMgr>.instance.Release();
        ExcelParser.DataMgrBase<Trail_NewMgr>.instance.Release();
        ExcelParser.DataMgrBase<Ware_androidMgr>.instance.Release();
        ExcelParser.DataMgrBase<TrailMgr>.instance.Release();
        ExcelParser.DataMgrBase<WareMgr>.instance.Release();
        ExcelParser.DataMgrBase<MatchListMgr>.instance.Release();
        ExcelParser.DataMgrBase<CreateRoleMgr>.instance.Release();
        ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.Release();
        ExcelParser.DataMgrBase<Msg_enMgr>.instance.Release();
        ExcelParser.DataMgrBase<Msg_zh_CNMgr>.instance.Release();
    }

    /// <summary>
    /// Reports one manager's file, named by fileName. It marks that table loaded, advances the
    /// batch, starts the next batch when the current one is complete, and runs the finish callback
    /// once every table is marked. Batch counting and the finish test are independent: any reply
    /// advances the batch, while finishing depends on names matching keys.
    /// </summary>
    static void __LoadFileCallback(string fileName, bool isFinish)
    {
        // Cuts the name at its last dot, so a reported name like Map.txt becomes Map and a.b.txt
        // becomes a.b. A name with no dot makes LastIndexOf return -1 and Substring throw
        // ArgumentOutOfRangeException, and a null name throws NullReferenceException. Either way
        // the call ends before any counter changes.
        fileName = fileName.Substring(0, fileName.LastIndexOf("."));
        // A name that matches no key changes no flag here but is still counted below, so it
        // advances the batch without bringing the load closer to finishing.
        if (m_loadingFileList.ContainsKey(fileName))
        {
            m_loadingFileList[fileName] = true;
        }

        // Counts this reply toward the batch at the front of the queue.
        ++curLoadCount;
        ++totalLoadedCount;

        int maxdatanum = dataMgrBaseList.Count;
        // Recomputed the same way as in StartLoad. The batch in flight is still at the front of
        // the list, so for the last 6 of 106 tables this gives 6, the size that batch was started
        // with.
        int loadCount = maxdatanum >= maxLoadCount ? maxLoadCount : maxdatanum;

        // After the tenth reply of a full batch, curLoadCount reaches 10 and the batch is
        // complete. For 106 tables this branch runs 11 times: ten batches of 10, then one of 6,
        // after which the queue is empty.
        if (curLoadCount >= loadCount)
        {
            for (int i = 0; i < loadCount; ++i)
            {
                // Removes the finished batch from the front. Calling RemoveAt(0) loadCount times
                // shifts the next batch to index 0, where StartLoad expects it.
                dataMgrBaseList.RemoveAt(0);
            }

            // Reset before the next batch starts so its replies are counted from zero.
            curLoadCount = 0;
            // An empty queue ends the chain: no new coroutine starts, and any later reply only
            // updates flags and runs the finish check.
            if (dataMgrBaseList.Count > 0)
            {
                // Starts the next batch on a new coroutine. StartLoad waits a frame first, so this
                // call returns without starting any LoadDataFile itself.
                Core.TSingletonM<Main>.GetInstance().StartCoroutine(StartLoad());
            }
        }

        // Runs on every reply and stops at the first false flag. It passes on the reply that sets
        // the last remaining false entry to true, which need not be the reply that empties the
        // queue.
        bool finish = true;
        foreach (KeyValuePair<string, bool> pair in m_loadingFileList)
        {
            if (pair.Value == false)
            {
                finish = false;
                break;
            }
        }

        // With a null callback, whether none was given or it was already cleared, nothing in this
        // block runs, so the bundle unload happens only for a load started with a callback.
        if (finish && m_finishCallback != null)
        {
            // Runs the caller's callback before the bundle unload and before m_finishCallback is
            // cleared. If the callback throws, neither of those steps runs.
            m_finishCallback();

            foreach (KeyValuePair<string, bool> pair in m_loadingFileList)
            {
                string assetbundleName = "maps_tropic01_config_dataconfig";
                // Asks ResourceManagerNew to unload the bundle with this fixed name, passing true
                // as the second argument.
                Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance().UnloadAssetByAssetBundleName(assetbundleName, true);
            }

            // Cleared so that later replies, such as ones arriving after Release, find no callback
            // and skip this block. A new InitDataTab sets it again.
            m_finishCallback = null;
        }
    }
}
