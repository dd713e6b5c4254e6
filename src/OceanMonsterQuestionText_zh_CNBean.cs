/*
 * Pairs an int ID with QuestionText and QuestionVoice strings through direct properties. Its
 * layout matches the _en variant, so both must change together.
 */
using ExcelParser;
using UnityEngine;

public class OceanMonsterQuestionText_zh_CNBean : IDataBean
{
	private int iD;
	private string questionText;
	private string questionVoice;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public string QuestionText
	{
		get { return questionText; }
		set { questionText = value; }
	}

	public string QuestionVoice
	{
		get { return questionVoice; }
		set { questionVoice = value; }
	}
}
