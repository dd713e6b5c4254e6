/*
 * Eases a Vector3 from one value to another over a duration and reports each frame's value through
 * a callback. ValueTo attaches or reuses the component and resets it. Update then advances the
 * tween by Time.deltaTime until the end value is reached, disables the component and calls finish.
 */
using UnityEngine;
using System;

public class PageTween : MonoBehaviour
{
    Vector3 from;
    Vector3 to;
    float duration;
    Action<Vector3> update;
    Action finish;
    float elapsedtime;
    bool working;
    public static Vector3 ValueTo(GameObject obj, Vector3 from, Vector3 to, float duration, Action<Vector3> update = null, Action finish = null)
    {
        PageTween script = obj.GetComponent<PageTween>();
        if (!script)
        {
            script = obj.AddComponent<PageTween>();
        }
        // Restarting overwrites a tween already running, so that tween's finish callback is never
        // called.
        script.elapsedtime = 0;
        script.working = true;
        script.enabled = true;
        script.from = from;
        script.to = to;
        script.duration = duration;
        script.update = update;
        script.finish = finish;
        // The return value is always Vector3.zero; results arrive only through update.
        return Vector3.zero;
        
    }
    static Vector3 QuadOut(Vector3 start, Vector3 end, float duration,float elapsedTime)
    {
        if (elapsedTime >= duration)
        {
            return end;
        }
        else
        {
            // Quadratic ease-out: with t = elapsed / duration the factor is 2t − t², so halfway (t
            // = 0.5) the value is 75% of the way from start to end.
            return (end - start) * -((elapsedTime = elapsedTime / duration) * (elapsedTime - 2)) + start;
        }

    }
    void Update()
    {
        if (working)
        {
            elapsedtime += Time.deltaTime;
            Vector3 ret = QuadOut(from, to, duration, elapsedtime);
            if (update != null) update(ret);
            // The last frame already gets exactly the end value from QuadOut, and a duration of 0
            // finishes on the first Update.
            if (elapsedtime >= duration)
            {
                working = false;
                enabled = false;
                if (finish != null) finish();
            }
        }
    }
}
