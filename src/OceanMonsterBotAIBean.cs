/*
 * Holds Level, AnswerTimeMin, AnswerTimeMax and Accuracy as ints with direct properties. The
 * Min/Max pair is not checked for order, and unset values read 0.
 */
using ExcelParser;
using UnityEngine;

public class OceanMonsterBotAIBean : IDataBean
{
	private int level;
	private int answerTimeMin;
	private int answerTimeMax;
	private int accuracy;

	public int Level
	{
		get { return level; }
		set { level = value; }
	}

	public int AnswerTimeMin
	{
		get { return answerTimeMin; }
		set { answerTimeMin = value; }
	}

	public int AnswerTimeMax
	{
		get { return answerTimeMax; }
		set { answerTimeMax = value; }
	}

	public int Accuracy
	{
		get { return accuracy; }
		set { accuracy = value; }
	}
}
