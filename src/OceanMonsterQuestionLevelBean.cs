/*
 * Holds one question record: the ints ID, MonsterID, Level, Answer and AnswerNumbers, a string
 * QuestionGroup, and six string options. Each is exposed through a property that stores and
 * returns the field unchanged.
 */
using ExcelParser;
using UnityEngine;

public class OceanMonsterQuestionLevelBean : IDataBean
{
	private int iD;
	private int monsterID;
	/// <summary>
	/// Kept as a string rather than an int, so values are compared and read as text, and an unset
	/// group reads null.
	/// </summary>
	private string questionGroup;
	private int level;
	/// <summary>
	/// Answer and AnswerNumbers are plain ints. Nothing here checks Answer against the option
	/// slots, or AnswerNumbers against the six options available, so a value such as AnswerNumbers
	/// = 8 is stored as is.
	/// </summary>
	private int answer;
	private int answerNumbers;
	/// <summary>
	/// Option1 to Option6 are fixed slots rather than a list. Unused slots read null unless set,
	/// and callers must read each one by name.
	/// </summary>
	private string option1;
	private string option2;
	private string option3;
	private string option4;
	private string option5;
	private string option6;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int MonsterID
	{
		get { return monsterID; }
		set { monsterID = value; }
	}

	public string QuestionGroup
	{
		get { return questionGroup; }
		set { questionGroup = value; }
	}

	public int Level
	{
		get { return level; }
		set { level = value; }
	}

	public int Answer
	{
		get { return answer; }
		set { answer = value; }
	}

	public int AnswerNumbers
	{
		get { return answerNumbers; }
		set { answerNumbers = value; }
	}

	public string Option1
	{
		get { return option1; }
		set { option1 = value; }
	}

	public string Option2
	{
		get { return option2; }
		set { option2 = value; }
	}

	public string Option3
	{
		get { return option3; }
		set { option3 = value; }
	}

	public string Option4
	{
		get { return option4; }
		set { option4 = value; }
	}

	public string Option5
	{
		get { return option5; }
		set { option5 = value; }
	}

	public string Option6
	{
		get { return option6; }
		set { option6 = value; }
	}
}
