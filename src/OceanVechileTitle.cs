/*
 * Holds a numeric id set by Init and exposes it read-only through ID.
 */
using UnityEngine;

/// <summary>
/// 载具名字（挂载在VechileTitle上）
/// </summary>
public class OceanVechileTitle : MonoBehaviour
{
    private uint m_id;
    public uint ID
    {
        get { return m_id; }
    }

    public void Init(uint id)
    {
        m_id = id;
    }
}
