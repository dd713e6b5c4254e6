/*
 * Pairs an int ResID with an int Time; the key field is named ResID rather than ID.
 */
using ExcelParser;
using UnityEngine;

public class OceanMonsterTimeBean : IDataBean
{
	private int resID;
	private int time;

	public int ResID
	{
		get { return resID; }
		set { resID = value; }
	}

	public int Time
	{
		get { return time; }
		set { time = value; }
	}
}
