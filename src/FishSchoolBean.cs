/*
 * Plain data holder with one get/set property per value of a row, ID as the key, and no logic.
 * RouteID is a string, while ID, MapID and CreatureID are ints. Min/Max pairs such as MoveTimeMin
 * and MoveTimeMax are separate values, and nothing here checks their order.
 */
using ExcelParser;

/// <summary>
/// One row of FishSchool.txt; the first column is the key.
/// </summary>
public class FishSchoolBean : IDataBean
{
    public int ID { get; set; }
    public int MapID { get; set; }
    public int CreatureID { get; set; }
    public string RouteID { get; set; }
    public float StartPoint { get; set; }
    public int Num { get; set; }
    public float Scale { get; set; }
    public int LengthRange { get; set; }
    public int WidthRange { get; set; }
    public int HeightRange { get; set; }
    public float Speed { get; set; }
    public int MoveType { get; set; }
    public int Ai { get; set; }
    public float MoveTimeMin { get; set; }
    public float MoveTimeMax { get; set; }
    public float AroundMoveSpeed { get; set; }
    public float AroundMoveRadius { get; set; }
    public float LocalIdleMinTime { get; set; }
    public float LocalIdleMaxTime { get; set; }
    public float LocalMoveSpeedMin { get; set; }
    public float LocalMoveSpeedMax { get; set; }
}
