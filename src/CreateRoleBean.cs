using ExcelParser;

/// <summary>
/// One row of CreateRole.txt; the first column is the key.
/// </summary>
public class CreateRoleBean : IDataBean
{
    public int ID { get; set; }
}
