/// <summary>
/// URL event kinds; ActivatedEvent is the only member, with value zero.
/// </summary>
public enum UrlEvent
{
    ActivatedEvent,
}
