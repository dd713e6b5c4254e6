/*
 * Holds a player's role state: identity, appearance, progress counters, guide state and per-topic
 * practice records. New is the only way to build one; it starts with empty collections and applies
 * a blank Surface so the appearance fields and five equipment slots are always filled. The Update
 * methods copy fields from separate server messages. UpdateWithSurface turns the job into sex,
 * body prefab and bundle names, and resolves each clothing id to table data, falling back to a
 * default item when an id is unknown.
 */
using System.Collections.Generic;
using COMMON;
using ExcelParser;
using proxy;
using ROLE;
using UnityEngine;

public class RoleData
{
	public ulong roleId;

	public string name;

	public SexEnum sex = SexEnum.Boy;

	public int job;

	public uint age;

	public string prefabRootStr;

	public string abName;

	public Surface surface;

	public CreateType createType;

	public Dictionary<EquipType, ClothesBean> equipDic;

	public List<int> learnHandbookList;

	public List<uint> bookList;

	public List<ulong> bookUnixList;

	public Dictionary<int, PracticeData> practiceDataDic;

	public List<Topic> topicList;

	public List<int> knowledgeList;

	public int firstTopicID;

	public bool bWelcomeVoiceOver;

	public bool needResetGuide = true;

	public bool bFinishGuide;

	public Dictionary<GuideEventType, GuideEventState> guideEventDic;

	public List<int> guideStepList;

	public uint level;

	public ulong coin;

	public ulong gold;

	public int shell;

	public int star;

	public ulong exp;

	public uint questionAll;

	public uint questionRight;

	public uint raceNum;

	public uint raceNumAll;

	public uint today_learn_time;

	public uint today_learn_creature;

	public uint today_encyclopedia;

	public uint today_star;

	public uint today_topic_practice;

	public uint today_race_num;

	public uint today_words;

	public uint today_english;

	public uint topic_practice;

	public uint race_num;

	public uint encyclopedia;

	public uint english;

	public uint words;

	public uint learn_creature;

	public uint learn_day;

	public int practiceCorrectCount;

	public int practiceAllCount;

	/// <summary>
	/// Private so that every instance goes through New and gets its collections.
	/// </summary>
	private RoleData()
	{
	}

	public static RoleData New()
	{
		Surface surface = new Surface();
		RoleData result = new RoleData
		{
			level = 1u,
			learnHandbookList = new List<int>(),
			bookList = new List<uint>(),
			bookUnixList = new List<ulong>(),
			practiceDataDic = new Dictionary<int, PracticeData>(),
			topicList = new List<Topic>(),
			knowledgeList = new List<int>(),
			bFinishGuide = false,
			guideEventDic = new Dictionary<GuideEventType, GuideEventState>(),
			guideStepList = new List<int>()
		};
		// A blank Surface fills job, sex and equipment through the same fallbacks a server surface
		// would.
		result.UpdateWithSurface(surface);
		return result;
	}

	/// <summary>
	/// Applies the three messages in order; base info comes first and sets the appearance.
	/// </summary>
	public void Init(RoleBaseInfo baseInfo, RoleKnowledgeInfo extendInfo, RaceInfo race)
	{
		UpdateWithRoleBaseInfo(baseInfo);
		UpdateWithExtendInfo(extendInfo);
		UpdateWithRaceInfo(race);
	}

	public void UpdateWithRoleBaseInfo(RoleBaseInfo baseInfo)
	{
		surface = baseInfo.Surface;
		UpdateWithSurface(baseInfo.Surface);
	}

	public void UpdateWithSurface(Surface surface)
	{
		roleId = surface.RoleId;
		name = surface.Name;
		// Jobs of zero or less become 1, and the change is written into the passed Surface itself.
		if (surface.Job <= 0)
		{
			surface.Job = 1;
		}
		job = surface.Job;
		// Sex is the job value cast to SexEnum; for a value matching neither Boy nor Girl, the
		// prefab and bundle names keep their previous values.
		sex = (SexEnum)surface.Job;
		age = surface.Age;
		this.surface = surface;
		if (sex == SexEnum.Boy)
		{
			prefabRootStr = "Boy_an";
			abName = "maps_tropic01_model_boy_an";
		}
		else if (sex == SexEnum.Girl)
		{
			prefabRootStr = "Girl_an";
			abName = "maps_tropic01_model_girl_an";
		}
		// Rebuilt on each call, and each call adds exactly the five slots Hair, Face, Chest, Pants
		// and Feet.
		equipDic = new Dictionary<EquipType, ClothesBean>();
		ClothesBean dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(surface.Hair);
		if (dataById == null)
		{
			// An unknown id is replaced by the slot's default in both the dictionary and the
			// Surface. The default lookup is not checked, so its result is stored as it comes.
			dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(11010001);
			surface.Hair = 11010001;
		}
		equipDic.Add(EquipType.Hair, dataById);
		dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(surface.Face);
		if (dataById == null)
		{
			dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(11020001);
			surface.Face = 11020001;
		}
		equipDic.Add(EquipType.Face, dataById);
		dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(surface.Cloth);
		if (dataById == null)
		{
			dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(11030001);
			surface.Cloth = 11030001;
		}
		equipDic.Add(EquipType.Chest, dataById);
		dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(surface.Trousers);
		if (dataById == null)
		{
			dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(11040001);
			surface.Trousers = 11040001;
		}
		equipDic.Add(EquipType.Pants, dataById);
		dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(surface.Shoes);
		if (dataById == null)
		{
			dataById = DataMgrBase<ClothesMgr>.instance.GetDataById(11050001);
			surface.Shoes = 11050001;
		}
		equipDic.Add(EquipType.Feet, dataById);
	}

	public void UpdateWithExtendInfo(RoleKnowledgeInfo extendInfo)
	{
		level = extendInfo.Level;
		exp = extendInfo.Exp;
		coin = extendInfo.Coin;
		gold = extendInfo.Gold;
	}

	public void UpdateWithRaceInfo(RaceInfo race)
	{
		star = race.Star;
		questionAll = race.QuestionAll;
		questionRight = race.QuestionRight;
		raceNum = race.RaceNum;
		raceNumAll = race.RaceNumAll;
	}

	public void UpdateWithStudyReport(StudyReportV2 studyReport)
	{
		today_learn_time = studyReport.TodayLearnTime;
		today_learn_creature = studyReport.TodayLearnCreature;
		today_encyclopedia = studyReport.TodayEncyclopedia;
		today_star = studyReport.TodayStar;
		today_topic_practice = studyReport.TodayTopicPractice;
		today_race_num = studyReport.TodayRaceNum;
		today_words = studyReport.TodayWords;
		today_english = studyReport.TodayEnglish;
		// These casts convert fields of other types; in the default unchecked context an
		// out-of-range value wraps instead of throwing.
		topic_practice = (uint)studyReport.TopicPractice;
		race_num = studyReport.RaceNum;
		encyclopedia = (uint)studyReport.Encyclopedia;
		english = (uint)studyReport.English;
		words = studyReport.Words;
		learn_creature = studyReport.LearnCreature;
		learn_day = (uint)studyReport.LearnDay;
	}

	public void ClearConsoleGameModeList()
	{
		// Clears only these four lists; practice data, handbook and knowledge lists are kept.
		bookList.Clear();
		bookUnixList.Clear();
		topicList.Clear();
		guideStepList.Clear();
	}

	public bool IsBoy()
	{
		return sex == SexEnum.Boy;
	}

	public ulong GetRoleId()
	{
		return roleId;
	}
}
