using UnityEngine;

/// <summary>
/// Where the game's local files lie.
/// </summary>
public class PathHelper
{
    public static string VideoPath
    {
        get { return Application.streamingAssetsPath + "/Video/"; }
    }
}
