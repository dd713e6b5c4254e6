/// <summary>
/// Holds one row as get/set properties over private fields. It has int IDs for the row, map and
/// creature, a string RouteID, a float StartPoint, an int Num and a float Scale, followed by float
/// movement and idle values and three int ranges. No setter validates or converts, so ints and
/// floats read 0 and RouteID reads null until assigned.
/// </summary>
public class StaticSchoolBean : ExcelParser.IDataBean
{
    private int iD;
    public int ID
    {
        get { return this.iD; }
        set { this.iD = value; }
    }

    private int mapID;
    public int MapID
    {
        get { return this.mapID; }
        set { this.mapID = value; }
    }

    private int creatureID;
    public int CreatureID
    {
        get { return this.creatureID; }
        set { this.creatureID = value; }
    }

    /// <summary>
    /// RouteID is a string, although MapID and CreatureID beside it are ints.
    /// </summary>
    private string routeID;
    public string RouteID
    {
        get { return this.routeID; }
        set { this.routeID = value; }
    }

    private float startPoint;
    public float StartPoint
    {
        get { return this.startPoint; }
        set { this.startPoint = value; }
    }

    private int num;
    public int Num
    {
        get { return this.num; }
        set { this.num = value; }
    }

    private float scale;
    public float Scale
    {
        get { return this.scale; }
        set { this.scale = value; }
    }

    /// <summary>
    /// The minimum and maximum speeds and idle times are stored as separate floats. Nothing here
    /// keeps each minimum at or below its maximum.
    /// </summary>
    private float localMoveSpeedMin;
    public float LocalMoveSpeedMin
    {
        get { return this.localMoveSpeedMin; }
        set { this.localMoveSpeedMin = value; }
    }

    private float localMoveSpeedMax;
    public float LocalMoveSpeedMax
    {
        get { return this.localMoveSpeedMax; }
        set { this.localMoveSpeedMax = value; }
    }

    private float localIdleMinTime;
    public float LocalIdleMinTime
    {
        get { return this.localIdleMinTime; }
        set { this.localIdleMinTime = value; }
    }

    private float localIdleMaxTime;
    public float LocalIdleMaxTime
    {
        get { return this.localIdleMaxTime; }
        set { this.localIdleMaxTime = value; }
    }

    /// <summary>
    /// AroundMoveSpeed and AroundMoveRadius are floats set independently of the Local values.
    /// </summary>
    private float aroundMoveSpeed;
    public float AroundMoveSpeed
    {
        get { return this.aroundMoveSpeed; }
        set { this.aroundMoveSpeed = value; }
    }

    private float aroundMoveRadius;
    public float AroundMoveRadius
    {
        get { return this.aroundMoveRadius; }
        set { this.aroundMoveRadius = value; }
    }

    /// <summary>
    /// LengthRange, WidthRange and HeightRange are ints, unlike the float speed, radius and scale
    /// values above them.
    /// </summary>
    private int lengthRange;
    public int LengthRange
    {
        get { return this.lengthRange; }
        set { this.lengthRange = value; }
    }

    private int widthRange;
    public int WidthRange
    {
        get { return this.widthRange; }
        set { this.widthRange = value; }
    }

    private int heightRange;
    public int HeightRange
    {
        get { return this.heightRange; }
        set { this.heightRange = value; }
    }

}
