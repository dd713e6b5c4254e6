/*
 * Holds one matching record of nine ints: ID, two Min/Max pairs for RoleLevel and BotAILevel, and
 * the values MonsterHP, MonsterNormalState, MonsterAngryState and BattleRoudMax. Each sits behind
 * a direct get/set property.
 */
using ExcelParser;
using UnityEngine;

public class OceanMonsterMatchBean : IDataBean
{
	private int iD;
	/// <summary>
	/// RoleLevelMin and RoleLevelMax are separate fields with no ordering check, and the same holds
	/// for BotAILevelMin and BotAILevelMax.
	/// </summary>
	private int roleLevelMin;
	private int roleLevelMax;
	/// <summary>
	/// These four ints are stored as given: zero or negative values are accepted, and an unset
	/// field reads 0.
	/// </summary>
	private int monsterHP;
	private int monsterNormalState;
	private int monsterAngryState;
	private int battleRoudMax;
	private int botAILevelMin;
	private int botAILevelMax;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int RoleLevelMin
	{
		get { return roleLevelMin; }
		set { roleLevelMin = value; }
	}

	public int RoleLevelMax
	{
		get { return roleLevelMax; }
		set { roleLevelMax = value; }
	}

	public int MonsterHP
	{
		get { return monsterHP; }
		set { monsterHP = value; }
	}

	public int MonsterNormalState
	{
		get { return monsterNormalState; }
		set { monsterNormalState = value; }
	}

	public int MonsterAngryState
	{
		get { return monsterAngryState; }
		set { monsterAngryState = value; }
	}

	public int BattleRoudMax
	{
		get { return battleRoudMax; }
		set { battleRoudMax = value; }
	}

	public int BotAILevelMin
	{
		get { return botAILevelMin; }
		set { botAILevelMin = value; }
	}

	public int BotAILevelMax
	{
		get { return botAILevelMax; }
		set { botAILevelMax = value; }
	}
}
