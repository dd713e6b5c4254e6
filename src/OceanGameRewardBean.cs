/*
 * Holds one reward record keyed by Order, with four Item/Num pairs of ints. It has no ID field,
 * and every property reads and writes its field directly.
 */
using ExcelParser;
using UnityEngine;

public class OceanGameRewardBean : IDataBean
{
	private int order;
	/// <summary>
	/// Each ItemN and NumN are matched only by their shared suffix, and the class does not link
	/// them. An Item with Num 0, or a Num without an Item, is stored as given.
	/// </summary>
	private int item1;
	private int num1;
	private int item2;
	private int num2;
	private int item3;
	private int num3;
	private int item4;
	private int num4;

	public int Order
	{
		get { return order; }
		set { order = value; }
	}

	public int Item1
	{
		get { return item1; }
		set { item1 = value; }
	}

	public int Num1
	{
		get { return num1; }
		set { num1 = value; }
	}

	public int Item2
	{
		get { return item2; }
		set { item2 = value; }
	}

	public int Num2
	{
		get { return num2; }
		set { num2 = value; }
	}

	public int Item3
	{
		get { return item3; }
		set { item3 = value; }
	}

	public int Num3
	{
		get { return num3; }
		set { num3 = value; }
	}

	public int Item4
	{
		get { return item4; }
		set { item4 = value; }
	}

	public int Num4
	{
		get { return num4; }
		set { num4 = value; }
	}
}
