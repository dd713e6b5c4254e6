/*
 * Holds one description record for the _en variant: an int ID and ten strings, each exposed by a
 * property whose getter and setter use the private field directly, with no checks. Its fields and
 * properties match OceanCreatureDes_zh_CNBean name for name and type for type. The two share no
 * base beyond IDataBean, so a change to one layout must be repeated in the other to keep them
 * matched.
 */
using ExcelParser;
using UnityEngine;

public class OceanCreatureDes_enBean : IDataBean
{
	/// <summary>
	/// Reads 0 until set, and nothing here ties it to OceanCreatureBean.ID.
	/// </summary>
	private int iD;
	private string name;
	/// <summary>
	/// Each ...VoiceAbName field is declared just before its ...Voice field: VoiceAbName with
	/// NameVoice, then the BriefDescription, Food and Feed pairs. Each field is stored
	/// independently, so either one of a pair can be null while the other is set.
	/// </summary>
	private string voiceAbName;
	private string nameVoice;
	private string briefDescription;
	private string briefDescriptionVoiceAbName;
	private string briefDescriptionVoice;
	private string foodVoiceAbName;
	private string foodVoice;
	private string feedVoiceAbName;
	private string feedVoice;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public string Name
	{
		get { return name; }
		set { name = value; }
	}

	public string VoiceAbName
	{
		get { return voiceAbName; }
		set { voiceAbName = value; }
	}

	public string NameVoice
	{
		get { return nameVoice; }
		set { nameVoice = value; }
	}

	public string BriefDescription
	{
		get { return briefDescription; }
		set { briefDescription = value; }
	}

	public string BriefDescriptionVoiceAbName
	{
		get { return briefDescriptionVoiceAbName; }
		set { briefDescriptionVoiceAbName = value; }
	}

	public string BriefDescriptionVoice
	{
		get { return briefDescriptionVoice; }
		set { briefDescriptionVoice = value; }
	}

	public string FoodVoiceAbName
	{
		get { return foodVoiceAbName; }
		set { foodVoiceAbName = value; }
	}

	public string FoodVoice
	{
		get { return foodVoice; }
		set { foodVoice = value; }
	}

	public string FeedVoiceAbName
	{
		get { return feedVoiceAbName; }
		set { feedVoiceAbName = value; }
	}

	public string FeedVoice
	{
		get { return feedVoice; }
		set { feedVoice = value; }
	}
}
