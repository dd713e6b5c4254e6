/// <summary>
/// Holds ItfD, the interface through which C# reaches a Lua table: its add function and its f1
/// and f2 fields (see CSCallLuaItfDBridge).
/// </summary>
public class CSCallLua
{
    public interface ItfD
    {
        int f1 { get; set; }
        int f2 { get; set; }
        int add(int a, int b);
    }
}
