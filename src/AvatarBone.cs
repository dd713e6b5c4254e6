/*
 * Looks up a named child Transform of a GameObject, given either a DummyPoint value or a raw name.
 */
using UnityEngine;

public class AvatarBone
{
    /// 寻找骨骼点
    static public Transform GetBone(GameObject go, DummyPoint boneName)
    {
        // Transform.Find matches a direct child name or a '/'-separated path. A miss logs an error
        // and returns the root transform, so callers never get null.
        string name = AvatarDefine.GetDummyPointName(boneName);
        Transform tf = go.transform.Find(name);
        if (tf == null)
        {
            Debug.LogError("未找到对应骨骼点：" + name);
            return go.transform;
        }
        return tf;
    }
    /// 寻找骨骼点 
    static public Transform GetBone(GameObject go, string boneName)
    {
        Transform tf = go.transform.Find(boneName);
        if (tf == null)
        {
            Debug.LogError("未找到对应骨骼点：" + boneName);
            return go.transform;
        }
        return tf;

    }
}
