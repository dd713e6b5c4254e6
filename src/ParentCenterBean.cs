/*
 * Holds the ints Id, Type, Count and CountMax plus a float Times, each behind a direct property.
 * Count is not capped by CountMax here, so Count = 7 with CountMax = 5 is stored as is.
 */
using ExcelParser;
using UnityEngine;

public class ParentCenterBean : IDataBean
{
	private int id;
	private int type;
	private float times;
	private int count;
	private int countMax;

	public int Id
	{
		get { return id; }
		set { id = value; }
	}

	public int Type
	{
		get { return type; }
		set { type = value; }
	}

	public float Times
	{
		get { return times; }
		set { times = value; }
	}

	public int Count
	{
		get { return count; }
		set { count = value; }
	}

	public int CountMax
	{
		get { return countMax; }
		set { countMax = value; }
	}
}
