/*
 * Holds one score record keyed by Order, with RightScore and WrongScore ints stored unchanged, so
 * a negative WrongScore is kept as given.
 */
using ExcelParser;
using UnityEngine;

public class OceanMonsterAnswerScoreBean : IDataBean
{
	private int order;
	private int rightScore;
	private int wrongScore;

	public int Order
	{
		get { return order; }
		set { order = value; }
	}

	public int RightScore
	{
		get { return rightScore; }
		set { rightScore = value; }
	}

	public int WrongScore
	{
		get { return wrongScore; }
		set { wrongScore = value; }
	}
}
