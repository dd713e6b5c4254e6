namespace ExcelParser
{
    /// <summary>
    /// One row of a table; DataMgrBase fills its public properties by column name.
    /// </summary>
    public interface IDataBean
    {
    }
}
