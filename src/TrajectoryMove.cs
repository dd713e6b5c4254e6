/*
 * Component that, once Init copies the settings of another TrajectoryMove, moves a transform along
 * a parabola each frame and fires the finish callback once on arrival.
 */
using System;
using UnityEngine;

/// <summary>
/// 让物体沿抛物线从起点飞到终点，用时 time 秒，弧顶高出连线 height，到达后回调
/// </summary>
public class TrajectoryMove : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endPos;
    public Transform targetTm;
    public float height;
    public float time;

    private float m_passTime;
    private bool m_isMoving;
    private Action m_finishCallback;

    public void Init(TrajectoryMove data, Action finishCallback)
    {
        startPos = data.startPos;
        endPos = data.endPos;
        // Without a target in data, the component's own transform is moved.
        targetTm = data.targetTm != null ? data.targetTm : transform;
        height = data.height;
        time = data.time;
        m_finishCallback = finishCallback;
        m_passTime = 0;
        m_isMoving = true;
        targetTm.position = startPos;
    }

    void Update()
    {
        if (!m_isMoving)
            return;
        m_passTime += Time.deltaTime;
        // A zero or negative time sets t to 1, so the object lands on endPos in the first Update.
        // E.g. time 2 with 1 s passed gives t = 0.5, the top of the arc.
        float t = time > 0 ? Mathf.Clamp01(m_passTime / time) : 1;
        // 4t(1-t) 在 t=0.5 时为 1，弧顶正好高出 height
        targetTm.position = Vector3.Lerp(startPos, endPos, t) + Vector3.up * (height * 4 * t * (1 - t));
        if (t >= 1)
        {
            m_isMoving = false;
            Action cb = m_finishCallback;
            m_finishCallback = null;
            if (cb != null)
                cb();
        }
    }
}
