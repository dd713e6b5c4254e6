/*
 * Holds one matching record of six ints: ID, OceanGame and two Min/Max pairs, RoleLevel and
 * BotAILevel, all behind direct get/set properties.
 */
using ExcelParser;
using UnityEngine;

public class OceanGameMatchBean : IDataBean
{
	private int iD;
	private int oceanGame;
	/// <summary>
	/// Each Min and Max is stored independently. The class does not require RoleLevelMin &lt;=
	/// RoleLevelMax or BotAILevelMin &lt;= BotAILevelMax, so the ordering must hold in the data or
	/// be checked by callers.
	/// </summary>
	private int roleLevelMin;
	private int roleLevelMax;
	private int botAILevelMin;
	private int botAILevelMax;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int OceanGame
	{
		get { return oceanGame; }
		set { oceanGame = value; }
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
