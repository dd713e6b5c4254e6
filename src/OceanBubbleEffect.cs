/*
 * Shows one pooled bubble effect at a random spot across the screen width, parented under a given
 * root. Init supplies the root and the bundle and asset names used to fetch the effect from
 * OceanEffectManager, which returns no object until its own initialization has finished.
 */
using UnityEngine;

public class OceanBubbleEffect
{
    private bool m_idle;
    private string m_abName;
    private string m_assetName;
    private Transform m_root;

    private uint m_timer;

    public OceanBubbleEffect()
    {
        m_idle = true;
    }
    const int DelayMin = 0;

    const int DelayMax = 3000;

    const int ShowTime = 6000;

    const float MinZ = 2.67f;

    const float MaxZ = 2.69f;

    const float MinY = 2f;

    const float MaxY = 2.1f;

    public void Init(Transform root, string abName, string assetName)
    {
        m_root = root;
        m_abName = abName;
        m_assetName = assetName;
    }

    public void Destroy()
    {
        if (m_timer != 0)
        {
            Core.TimerHeap.DelTimer(m_timer);
            m_timer = 0;
        }
    }

    public void Show()
    {
        var go = Core.TSingleton<OceanEffectManager>.GetInstance().GetEffect(m_abName, m_assetName);
        if (go != null)
        {
            // X is a random pixel column across the screen width, and Z is a depth between MinZ
            // and MaxZ that ViewportToWorldPoint uses as the distance from the camera.
            Vector3 screenPosition=new Vector2(Random.Range(0, Screen.width), Random.Range(0, -20));
            screenPosition.z = Random.Range(MinZ, MaxZ);
            if (Camera.main == null) return;
            go.transform.parent = m_root;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            var ret = Camera.main.ScreenToViewportPoint(screenPosition);
            var worldPos=Camera.main.ViewportToWorldPoint(ret);
            worldPos.y = -Random.Range(MinY, MaxY);
            var newpos = m_root.InverseTransformPoint(worldPos);
            // Only the local X of the converted point is used, and Y and Z stay at the root's
            // origin.
            go.transform.localPosition = new Vector3(newpos.x,0,0);
            go.SetActive(true);
        }
    }

    public bool IsFree()
    {
        return true;
    }
  
}
