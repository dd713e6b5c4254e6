namespace ExcelParser
{
    /// <summary>
    /// Base of the beans declared inside ExcelParser; a row like any other IDataBean.
    /// </summary>
    public abstract class ParserBase : IDataBean
    {
    }
}
