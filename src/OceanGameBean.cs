/*
 * Holds one record of three ints (ID, Map, Mapid), six strings Config1 to Config6 and an int
 * Times. Each value sits behind a direct get/set property, with no parsing or validation.
 */
using ExcelParser;
using UnityEngine;

public class OceanGameBean : IDataBean
{
	private int iD;
	private int map;
	private int mapid;
	/// <summary>
	/// Config1 to Config6 stay raw strings. Any structure inside them is not interpreted here, and
	/// an unset slot reads null.
	/// </summary>
	private string config1;
	private string config2;
	private string config3;
	private string config4;
	private string config5;
	private string config6;
	/// <summary>
	/// Reads 0 until set, and no lower or upper bound is applied.
	/// </summary>
	private int times;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public int Map
	{
		get { return map; }
		set { map = value; }
	}

	public int Mapid
	{
		get { return mapid; }
		set { mapid = value; }
	}

	public string Config1
	{
		get { return config1; }
		set { config1 = value; }
	}

	public string Config2
	{
		get { return config2; }
		set { config2 = value; }
	}

	public string Config3
	{
		get { return config3; }
		set { config3 = value; }
	}

	public string Config4
	{
		get { return config4; }
		set { config4 = value; }
	}

	public string Config5
	{
		get { return config5; }
		set { config5 = value; }
	}

	public string Config6
	{
		get { return config6; }
		set { config6 = value; }
	}

	public int Times
	{
		get { return times; }
		set { times = value; }
	}
}
