namespace Core
{
    /// <summary>
    /// The editor that EditDetail.SetEditor attaches to a field.
    /// </summary>
    public class DataEdit
    {
    }
}
