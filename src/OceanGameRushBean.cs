/*
 * Holds an ID and two ints, Interval and RushTime, exposed through plain properties; all three
 * read 0 until set.
 */
using ExcelParser;
using UnityEngine;

public class OceanGameRushBean : IDataBean
{
	private int iD;
	private int interval;
	private int rushTime;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int Interval
	{
		get { return interval; }
		set { interval = value; }
	}

	public int RushTime
	{
		get { return rushTime; }
		set { rushTime = value; }
	}
}
