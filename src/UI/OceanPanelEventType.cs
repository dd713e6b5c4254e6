namespace UI
{
  public class OceanPanelEventType
  {
    /// <summary>
    /// The value matches the identifier exactly, spelling included.
    /// </summary>
    public const string ForbiddengClick = "ForbiddengClick";
  }
}
