/*
 * Pairs an int ID with an int RushTime through direct get/set properties, both reading 0 until
 * set.
 */
using ExcelParser;
using UnityEngine;

public class OceanGameRushOrderBean : IDataBean
{
	private int iD;
	private int rushTime;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int RushTime
	{
		get { return rushTime; }
		set { rushTime = value; }
	}
}
