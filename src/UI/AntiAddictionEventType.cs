/*
 * Holds the event name used to broadcast the anti-addiction panel's open state.
 */
namespace UI {
  public class AntiAddictionEventType {
    public const string StateForAntiAddiction = "AntiAddictionEventType.StateForAntiAddiction";
  }
}
