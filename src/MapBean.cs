/*
 * Plain data holder with get/set properties and no logic. Map, BackGroudMusic and MapConfig each
 * have an Abname partner, and Gate1/TargetMap1 and Gate2/TargetMap2 form numbered pairs of
 * strings.
 */
using ExcelParser;

/// <summary>
/// One row of Map.txt; the first column is the key.
/// </summary>
public class MapBean : IDataBean
{
    public int ID { get; set; }
    public string Map { get; set; }
    public string AbName { get; set; }
    public int MsgID { get; set; }
    public int AssetModule { get; set; }
    public string BackGroudMusic { get; set; }
    public string BGMAbname { get; set; }
    public string MapConfig { get; set; }
    public string MapConfigAbname { get; set; }
    public int FishNameNum { get; set; }
    public int StaticNameNum { get; set; }
    public int TopicNum { get; set; }
    public string Gate1 { get; set; }
    public string TargetMap1 { get; set; }
    public string Gate2 { get; set; }
    public string TargetMap2 { get; set; }
}
