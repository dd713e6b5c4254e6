/// <summary>
/// Holds one role's base settings as get/set properties over private fields. Every numeric member
/// is a uint, so none can hold a negative value, and each reads 0 until set. AssetBundle and Model
/// are strings that stay null until set.
/// </summary>
public class RoleBaseBean : ExcelParser.IDataBean
{
    private uint iD;
    public uint ID
    {
        get { return this.iD; }
        set { this.iD = value; }
    }

    private uint gender;
    public uint Gender
    {
        get { return this.gender; }
        set { this.gender = value; }
    }

    private string assetBundle;
    public string AssetBundle
    {
        get { return this.assetBundle; }
        set { this.assetBundle = value; }
    }

    private string model;
    public string Model
    {
        get { return this.model; }
        set { this.model = value; }
    }

    /// <summary>
    /// OceanLevel, Scope and the three speeds are independent uints. Nothing here relates the
    /// swimming, walking and running speeds to one another.
    /// </summary>
    private uint oceanLevel;
    public uint OceanLevel
    {
        get { return this.oceanLevel; }
        set { this.oceanLevel = value; }
    }

    private uint scope;
    public uint Scope
    {
        get { return this.scope; }
        set { this.scope = value; }
    }

    private uint swimmingSpeed;
    public uint SwimmingSpeed
    {
        get { return this.swimmingSpeed; }
        set { this.swimmingSpeed = value; }
    }

    private uint walkingSpeed;
    public uint WalkingSpeed
    {
        get { return this.walkingSpeed; }
        set { this.walkingSpeed = value; }
    }

    private uint runningSpeed;
    public uint RunningSpeed
    {
        get { return this.runningSpeed; }
        set { this.runningSpeed = value; }
    }

    /// <summary>
    /// EnergySlot, Enegy and the three restore values are stored exactly as given. The Enegy
    /// spelling is part of the property names, so code that reads these values must use it.
    /// </summary>
    private uint energySlot;
    public uint EnergySlot
    {
        get { return this.energySlot; }
        set { this.energySlot = value; }
    }

    private uint enegy;
    public uint Enegy
    {
        get { return this.enegy; }
        set { this.enegy = value; }
    }

    private uint enegyRestore;
    public uint EnegyRestore
    {
        get { return this.enegyRestore; }
        set { this.enegyRestore = value; }
    }

    private uint transformEnegyRestore;
    public uint TransformEnegyRestore
    {
        get { return this.transformEnegyRestore; }
        set { this.transformEnegyRestore = value; }
    }

    private uint rideEnegyRestore;
    public uint RideEnegyRestore
    {
        get { return this.rideEnegyRestore; }
        set { this.rideEnegyRestore = value; }
    }

}
