/*
 * Holds one vehicle record of ints, strings and floats behind get/set properties, and can be used
 * wherever an IDataBean is expected. Each property only reads or writes its own private field,
 * with no range check and no link between members. An unset int or float therefore reads 0, and an
 * unset string reads null.
 */
using ExcelParser;

public class VehicleBaseBean : IDataBean
{
	private int iD;
	private string name;
	private int type;
	private int passenger;
	private string action;
	/// <summary>
	/// ABName and ModelAbname are separate strings with different capitalisation. C# names are
	/// case-sensitive, so code that refers to them must use each spelling exactly.
	/// </summary>
	private string aBName;
	private int assetModule1;
	private string modelAbname;
	private string model;
	private int hireTime;
	private int starCost;
	private int scope;
	private int speedup;
	/// <summary>
	/// Camera and the three Depression values are stored as raw floats. Nothing here clamps or
	/// normalises them, so NaN or infinity is kept as given.
	/// </summary>
	private float camera;
	private float depressionX;
	private float depressionY;
	private float depressionZ;
	private string vehicleName;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}
	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	public int Type
	{
		get { return type; }
		set { type = value; }
	}
	public int Passenger
	{
		get { return passenger; }
		set { passenger = value; }
	}
	public string Action
	{
		get { return action; }
		set { action = value; }
	}
	public string ABName
	{
		get { return aBName; }
		set { aBName = value; }
	}
	public int AssetModule1
	{
		get { return assetModule1; }
		set { assetModule1 = value; }
	}
	public string ModelAbname
	{
		get { return modelAbname; }
		set { modelAbname = value; }
	}
	public string Model
	{
		get { return model; }
		set { model = value; }
	}
	public int HireTime
	{
		get { return hireTime; }
		set { hireTime = value; }
	}
	public int StarCost
	{
		get { return starCost; }
		set { starCost = value; }
	}
	public int Scope
	{
		get { return scope; }
		set { scope = value; }
	}
	public int Speedup
	{
		get { return speedup; }
		set { speedup = value; }
	}
	public float Camera
	{
		get { return camera; }
		set { camera = value; }
	}
	public float DepressionX
	{
		get { return depressionX; }
		set { depressionX = value; }
	}
	public float DepressionY
	{
		get { return depressionY; }
		set { depressionY = value; }
	}
	public float DepressionZ
	{
		get { return depressionZ; }
		set { depressionZ = value; }
	}
	public string VehicleName
	{
		get { return vehicleName; }
		set { vehicleName = value; }
	}
}
