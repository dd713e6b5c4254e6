using UnityEngine;

/// <summary>
/// Finds a descendant by name at any depth (depth first) and the components on it; also callable
/// as extension methods of Transform and GameObject.
/// </summary>
public static class ExtenComponent
{
    public static GameObject FindGo(this GameObject root, string name)
    {
        return root == null ? null : FindGo(root.transform, name);
    }

    public static GameObject FindGo(this Transform root, string name)
    {
        if (root == null)
        {
            return null;
        }
        // Find makes a placeholder prefab's child that the depth-first search cannot see.
        GameObject found = Search(root, name);
        return found != null ? found : root.Find(name)?.gameObject;
    }

    static GameObject Search(Transform root, string name)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = Search(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The T on the named descendant, or on root itself when name is null.
    /// </summary>
    public static T FindComponent<T>(this GameObject root, string name = null) where T : Component
    {
        return root == null ? null : FindComponent<T>(root.transform, name);
    }

    public static T FindComponent<T>(this Transform root, string name = null) where T : Component
    {
        if (name == null)
        {
            return root.GetComponent<T>();
        }
        GameObject go = FindGo(root, name);
        return go == null ? null : go.GetComponent<T>();
    }
}
