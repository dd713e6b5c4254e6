/*
 * Holds one record of an ID, a name with two further strings, and two numbered knowledge entries,
 * each with its own text and two further strings, behind get/set properties. It can be used
 * wherever an IDataBean is expected. It declares the same members, with the same names and types,
 * as Vehicle_enBean, but neither class derives from the other.
 */
using ExcelParser;

public class Vehicle_zh_CNBean : IDataBean
{
	private int iD;
	private string name;
	private string nameVoiceAbName;
	private string nameVoice;
	/// <summary>
	/// Knowledge1 and Knowledge2 each sit with their own KnowledgeVoiceAbName and KnowledgeVoice
	/// strings, so a third entry would need three new fields and properties. Unset strings read
	/// null.
	/// </summary>
	private string knowledge1;
	private string knowledgeVoiceAbName1;
	private string knowledgeVoice1;
	private string knowledge2;
	private string knowledgeVoiceAbName2;
	private string knowledgeVoice2;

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
	public string NameVoiceAbName
	{
		get { return nameVoiceAbName; }
		set { nameVoiceAbName = value; }
	}
	public string NameVoice
	{
		get { return nameVoice; }
		set { nameVoice = value; }
	}
	public string Knowledge1
	{
		get { return knowledge1; }
		set { knowledge1 = value; }
	}
	public string KnowledgeVoiceAbName1
	{
		get { return knowledgeVoiceAbName1; }
		set { knowledgeVoiceAbName1 = value; }
	}
	public string KnowledgeVoice1
	{
		get { return knowledgeVoice1; }
		set { knowledgeVoice1 = value; }
	}
	public string Knowledge2
	{
		get { return knowledge2; }
		set { knowledge2 = value; }
	}
	public string KnowledgeVoiceAbName2
	{
		get { return knowledgeVoiceAbName2; }
		set { knowledgeVoiceAbName2 = value; }
	}
	public string KnowledgeVoice2
	{
		get { return knowledgeVoice2; }
		set { knowledgeVoice2 = value; }
	}
}
