/// <summary>
/// Tells payment and activation interfaces apart, with payment as the zero default.
/// </summary>
public enum InterfaceType
{
    PayInterface,
    ActiveInterFace,
}
