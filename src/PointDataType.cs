/// <summary>
/// Point data categories, with Guide as the zero default.
/// </summary>
public enum PointDataType
{
    Guide,
    UV,
    PV,
}
