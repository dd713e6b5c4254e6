/*
 * Holds one reward record of eleven ints: an ID plus two parallel groups of five, Study and
 * Review, each with Exp, Money, Star, RewardID and RewardNum. Every property reads and writes its
 * field directly, so unset values read 0.
 */
using ExcelParser;
using UnityEngine;

public class OceanCreatureRewardBean : IDataBean
{
	private int iD;
	/// <summary>
	/// The study group runs from studyExp to studyRewardNum. RewardID and RewardNum are separate
	/// fields, so a nonzero StudyRewardNum paired with a StudyRewardID of 0 is stored without
	/// complaint.
	/// </summary>
	private int studyExp;
	private int studyMoney;
	private int studyStar;
	private int studyRewardID;
	private int studyRewardNum;
	/// <summary>
	/// The review group mirrors the study group field for field, so a layout change to one group
	/// needs the same change in the other to keep them parallel.
	/// </summary>
	private int reviewExp;
	private int reviewMoney;
	private int reviewStar;
	private int reviewRewardID;
	private int reviewRewardNum;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int StudyExp
	{
		get { return studyExp; }
		set { studyExp = value; }
	}

	public int StudyMoney
	{
		get { return studyMoney; }
		set { studyMoney = value; }
	}

	public int StudyStar
	{
		get { return studyStar; }
		set { studyStar = value; }
	}

	public int StudyRewardID
	{
		get { return studyRewardID; }
		set { studyRewardID = value; }
	}

	public int StudyRewardNum
	{
		get { return studyRewardNum; }
		set { studyRewardNum = value; }
	}

	public int ReviewExp
	{
		get { return reviewExp; }
		set { reviewExp = value; }
	}

	public int ReviewMoney
	{
		get { return reviewMoney; }
		set { reviewMoney = value; }
	}

	public int ReviewStar
	{
		get { return reviewStar; }
		set { reviewStar = value; }
	}

	public int ReviewRewardID
	{
		get { return reviewRewardID; }
		set { reviewRewardID = value; }
	}

	public int ReviewRewardNum
	{
		get { return reviewRewardNum; }
		set { reviewRewardNum = value; }
	}
}
