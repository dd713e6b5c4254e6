using UnityEngine;

/// <summary>
/// Opens the game's web pages (the web shop) in the platform's browser.
/// </summary>
public class WebGLManager
{
    public static readonly WebGLManager Instance = new WebGLManager();

    public void OpenWindow(string url)
    {
        Application.OpenURL(url);
    }
}
