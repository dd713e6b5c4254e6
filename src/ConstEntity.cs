/// <summary>
/// Shared name of the bundle that holds the game's sound assets.
/// </summary>
public class ConstEntity
{
    public const string SOUNDS_BUNDLE_NAME = "maps_tropic01_audio_sound";
}
