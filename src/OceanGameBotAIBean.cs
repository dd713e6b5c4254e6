/*
 * Holds three ints, Level, Avoid and Accuracy, each read and written directly through its
 * property. Unset values read 0, and no range is enforced.
 */
using ExcelParser;
using UnityEngine;

public class OceanGameBotAIBean : IDataBean
{
	private int level;
	private int avoid;
	private int accuracy;

	public int Level
	{
		get { return level; }
		set { level = value; }
	}

	public int Avoid
	{
		get { return avoid; }
		set { avoid = value; }
	}

	public int Accuracy
	{
		get { return accuracy; }
		set { accuracy = value; }
	}
}
