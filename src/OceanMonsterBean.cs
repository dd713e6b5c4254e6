/*
 * Holds a monster record with int ID and Level plus a string Model, which reads null until set.
 */
using ExcelParser;
using UnityEngine;

public class OceanMonsterBean : IDataBean
{
	private int iD;
	private int level;
	private string model;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int Level
	{
		get { return level; }
		set { level = value; }
	}

	public string Model
	{
		get { return model; }
		set { model = value; }
	}
}
