/*
 * Runs a repeating timer that shows one or two camera bubble effects at random intervals. Init
 * needs Camera.main: it creates a BubbleRoot child of the camera, builds one OceanBubbleEffect per
 * bubble asset using bundle names from OceanEffectManager, and schedules the first showing. Each
 * showing then schedules the next. Destroy cancels the timer and tears down the effects, leaving
 * both lists null.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

public class OceanBubbleEffectManager
{
    private uint m_timer;

    private List<GameObject> m_fishEffect = new List<GameObject>();

    private List<OceanBubbleEffect> m_bubbleEffect = new List<OceanBubbleEffect>();

    private GameObject m_eatFishEffect; 

    private GameObject m_huntingSprintEffect;

    private const int MaxBubbleEffectCount = 2;

    private const int ShowBubbleMin = 6000;

    private const int ShowBubbleMax = 15000;

    private const int MaxBubbleShowCount = 2;

    private Transform bubbleEffectRoot;

    public void Init()
    {
        var cameraGo = Camera.main.gameObject;
        var go = new GameObject("BubbleRoot");
        bubbleEffectRoot = go.transform;
        bubbleEffectRoot.parent = cameraGo.transform;
        bubbleEffectRoot.localRotation = Quaternion.identity;
        bubbleEffectRoot.localScale = Vector3.one;
        bubbleEffectRoot.localPosition = new Vector3(0, 0, 0);

        var assetNames = new List<string> { "camera_paopao_01", "camera_paopao_02"};
        for (int i = 0; i < assetNames.Count; i++)
        {
            var effect = new OceanBubbleEffect();
            // The dictionary indexer throws if an asset name is missing from EffectAbDic.
            var ab = Core.TSingleton<OceanEffectManager>.GetInstance().EffectAbDic[assetNames[i]];
            effect.Init(bubbleEffectRoot,ab ,assetNames[i]);
            m_bubbleEffect.Add(effect);
        }
        // Integer Random.Range excludes its maximum, so the wait is between 6000 and 14999.
        var waitTime = (uint)Random.Range(ShowBubbleMin, ShowBubbleMax);

        if (m_timer != 0)
        {
            Core.TimerHeap.DelTimer(m_timer);
            m_timer = 0;
        }
        m_timer = Core.TimerHeap.AddTimer(waitTime, 0, __ShowBubble);

    }

    public void Destroy()
    {
        if (m_timer != 0)
        {
            Core.TimerHeap.DelTimer(m_timer);

            m_timer = 0;
        }

        if (m_bubbleEffect != null)
        {
            for (int i = 0; i < m_bubbleEffect.Count; i++)
            {
                m_bubbleEffect[i].Destroy();
            }
            m_bubbleEffect = null;
        }

        if (m_fishEffect != null)
        {
            for (int i = 0; i < m_fishEffect.Count; i++)
            {
                GameObject.DestroyImmediate(m_fishEffect[i]);
            }
            m_fishEffect = null;
        }
    }

    private void __ShowBubble()
    {
        if (m_timer != 0)
        {
            Core.TimerHeap.DelTimer(m_timer);
            m_timer = 0;
        }
        // This gives 1 or 2, since the integer maximum is exclusive, and the count indexes
        // m_bubbleEffect, which Init fills with two entries.
        var showCount = Random.Range(1, MaxBubbleShowCount + 1);

        for (int i = 0; i < showCount; i++)
        {
            m_bubbleEffect[i].Show();
        }

        var waitTime = (uint)Random.Range(ShowBubbleMin, ShowBubbleMax);
        // Scheduling again from inside the callback keeps the cycle going until Destroy deletes
        // this timer.
        m_timer = Core.TimerHeap.AddTimer(waitTime, 0, __ShowBubble);
    }


    private void __InitBubbleEffect()
    {

    }
}
