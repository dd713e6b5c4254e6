/*
 * Pairs an int ID with an int IntValue through plain properties; both read 0 until set.
 */
using ExcelParser;
using UnityEngine;

public class OceanGameConfigBean : IDataBean
{
	private int iD;
	private int intValue;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int IntValue
	{
		get { return intValue; }
		set { intValue = value; }
	}
}
