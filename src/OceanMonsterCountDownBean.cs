/*
 * Pairs an int ID with a float CountDown, so fractional values such as 2.5f are kept.
 */
using ExcelParser;
using UnityEngine;

public class OceanMonsterCountDownBean : IDataBean
{
	private int iD;
	private float countDown;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public float CountDown
	{
		get { return countDown; }
		set { countDown = value; }
	}
}
