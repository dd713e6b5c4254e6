using ExcelParser;

/// <summary>
/// One row of ChannelRes.txt; the first column is the key.
/// </summary>
public class ChannelResBean : IDataBean
{
    public int ChannelID { get; set; }
    public string ChannelName { get; set; }
    public string ChannelAPPMarket { get; set; }
    public string Dinosaur_ChannelBagName { get; set; }
    public string Dinosaur_DownLoadURL { get; set; }
}
