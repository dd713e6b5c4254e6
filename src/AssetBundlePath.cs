/// <summary>
/// Asset bundle names; ToString() gives the bundle name.
/// </summary>
public enum AssetBundlePath
{
    maps_tropic01_icon_handbookicon,
    maps_tropic01_ui_guidefinger,
    maps_tropic01_effect_finger_ripple,
}
