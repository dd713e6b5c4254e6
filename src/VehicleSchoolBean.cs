/*
 * Holds one record of map, creature, route, movement and range settings behind get/set properties,
 * and can be used wherever an IDataBean is expected. Each property only reads or writes its own
 * private field, so unset numbers read 0 and RouteID reads null.
 */
using ExcelParser;

public class VehicleSchoolBean : IDataBean
{
	private int iD;
	private int mapID;
	private int creatureID;
	/// <summary>
	/// RouteID is a string while StartPoint is a float, and nothing here checks one against the
	/// other.
	/// </summary>
	private string routeID;
	private float startPoint;
	private int num;
	private float scale;
	/// <summary>
	/// The Min/Max speed and idle-time pairs are independent fields. Setting LocalMoveSpeedMin to 5
	/// and LocalMoveSpeedMax to 2 is accepted as is, so no consumer may assume Min is at or below
	/// Max.
	/// </summary>
	private float localMoveSpeedMin;
	private float localMoveSpeedMax;
	private float localIdleMinTime;
	private float localIdleMaxTime;
	private float aroundMoveSpeed;
	private float aroundMoveRadius;
	/// <summary>
	/// LengthRange, WidthRange and HeightRange are ints and default to 0 when unset.
	/// </summary>
	private int lengthRange;
	private int widthRange;
	private int heightRange;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}
	public int MapID
	{
		get { return mapID; }
		set { mapID = value; }
	}
	public int CreatureID
	{
		get { return creatureID; }
		set { creatureID = value; }
	}
	public string RouteID
	{
		get { return routeID; }
		set { routeID = value; }
	}
	public float StartPoint
	{
		get { return startPoint; }
		set { startPoint = value; }
	}
	public int Num
	{
		get { return num; }
		set { num = value; }
	}
	public float Scale
	{
		get { return scale; }
		set { scale = value; }
	}
	public float LocalMoveSpeedMin
	{
		get { return localMoveSpeedMin; }
		set { localMoveSpeedMin = value; }
	}
	public float LocalMoveSpeedMax
	{
		get { return localMoveSpeedMax; }
		set { localMoveSpeedMax = value; }
	}
	public float LocalIdleMinTime
	{
		get { return localIdleMinTime; }
		set { localIdleMinTime = value; }
	}
	public float LocalIdleMaxTime
	{
		get { return localIdleMaxTime; }
		set { localIdleMaxTime = value; }
	}
	public float AroundMoveSpeed
	{
		get { return aroundMoveSpeed; }
		set { aroundMoveSpeed = value; }
	}
	public float AroundMoveRadius
	{
		get { return aroundMoveRadius; }
		set { aroundMoveRadius = value; }
	}
	public int LengthRange
	{
		get { return lengthRange; }
		set { lengthRange = value; }
	}
	public int WidthRange
	{
		get { return widthRange; }
		set { widthRange = value; }
	}
	public int HeightRange
	{
		get { return heightRange; }
		set { heightRange = value; }
	}
}
