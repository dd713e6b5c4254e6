/*
 * Base component for pooled objects: mResName names the pool entry, and the virtual hooks mark
 * creation, use, recycling and release.
 */
using UnityEngine;


public class NameRes : MonoBehaviour
{
    [HideInInspector]
    public string mResName;

    public virtual void OnCreate()
    {

    }

    //只有 ResPool 有权限这么做
    public virtual void OnRelease()
    {

    }

    public virtual void OnUsed()
    {

    }

    public virtual void OnRecycle()
    {

    }

}
