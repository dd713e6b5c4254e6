using ExcelParser;

/// <summary>
/// One row of Clothes.txt; the first column is the key.
/// </summary>
public class ClothesBean : IDataBean
{
    public int ID { get; set; }
    public int Type { get; set; }
    public string IconBoy { get; set; }
    public string AbIconBoy { get; set; }
    public string IconGirl { get; set; }
    public string AbIconGirl { get; set; }
    public string ModelBoy { get; set; }
    public string AbModelBoy { get; set; }
    public string ModelGirl { get; set; }
    public string AbModelGirl { get; set; }
}
