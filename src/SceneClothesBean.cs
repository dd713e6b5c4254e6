/// <summary>
/// Pairs two ints, MapType and MapSubType, both 0 until set, with a Clothes string that stays null
/// until set.
/// </summary>
public class SceneClothesBean : ExcelParser.IDataBean
{
    private int mapType;
    public int MapType
    {
        get { return this.mapType; }
        set { this.mapType = value; }
    }

    private int mapSubType;
    public int MapSubType
    {
        get { return this.mapSubType; }
        set { this.mapSubType = value; }
    }

    private string clothes;
    public string Clothes
    {
        get { return this.clothes; }
        set { this.clothes = value; }
    }

}
