/*
 * Holds one record of an ID, a map and trail settings behind get/set properties that pass values
 * straight to private fields, and can be used wherever an IDataBean is expected. Unset ints read 0
 * and unset strings read null.
 */
using ExcelParser;

public class TrailBean : IDataBean
{
    private int iD;
    /// <summary>
    /// Map is an int here, unlike the string Map in WareBean, so code that moves values between the
    /// two classes has to convert them.
    /// </summary>
    private int map;
    private string wall;
    private string bornPoint;
    private string subject;
    private string vehicle;
    private int trailTime1;
    private int trailTime2;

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
    public string Wall
    {
        get { return wall; }
        set { wall = value; }
    }
    public string BornPoint
    {
        get { return bornPoint; }
        set { bornPoint = value; }
    }
    public string Subject
    {
        get { return subject; }
        set { subject = value; }
    }
    public string Vehicle
    {
        get { return vehicle; }
        set { vehicle = value; }
    }
    /// <summary>
    /// TrailTime1 and TrailTime2 are independent ints, and no order between them is enforced.
    /// </summary>
    public int TrailTime1
    {
        get { return trailTime1; }
        set { trailTime1 = value; }
    }
    public int TrailTime2
    {
        get { return trailTime2; }
        set { trailTime2 = value; }
    }
}
