using UnityEngine;

public class PlatformHelper
{
    /// <summary>
    /// Makes an instance of the effect prefab at a Resources path; null when there is none.
    /// </summary>
    public static GameObject LoadEffect(string path)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("LoadEffect failed: " + path);
            return null;
        }
        return GameObject.Instantiate(prefab);
    }
}
