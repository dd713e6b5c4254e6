/// <summary>
/// Node status values; Untested is zero, so it is the default for new nodes.
/// </summary>
public enum NodeState
{
    Untested,
    Open,
    Closed,
}
