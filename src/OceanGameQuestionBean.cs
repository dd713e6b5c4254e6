/*
 * Holds one question record of eight ints: ID, OceanGames, CreatureType, QuestionLevel and four
 * creature slots. Each has a property that stores and returns its field unchanged.
 */
using ExcelParser;
using UnityEngine;

public class OceanGameQuestionBean : IDataBean
{
	private int iD;
	private int oceanGames;
	private int creatureType;
	private int questionLevel;
	/// <summary>
	/// Creature1 to Creature4 are four separate fields rather than a collection. Nothing here
	/// checks that they differ, so duplicates are kept, and an unset slot reads 0.
	/// </summary>
	private int creature1;
	private int creature2;
	private int creature3;
	private int creature4;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int OceanGames
	{
		get { return oceanGames; }
		set { oceanGames = value; }
	}

	public int CreatureType
	{
		get { return creatureType; }
		set { creatureType = value; }
	}

	public int QuestionLevel
	{
		get { return questionLevel; }
		set { questionLevel = value; }
	}

	public int Creature1
	{
		get { return creature1; }
		set { creature1 = value; }
	}

	public int Creature2
	{
		get { return creature2; }
		set { creature2 = value; }
	}

	public int Creature3
	{
		get { return creature3; }
		set { creature3 = value; }
	}

	public int Creature4
	{
		get { return creature4; }
		set { creature4 = value; }
	}
}
