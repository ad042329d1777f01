// Stand-in for LeanTween's LeanTween class (not rebuilt): nothing is drawn; tweens finish in game time on EngineLoop.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Starts tweens and advances them once per engine frame; a tween on a destroyed object stops.
/// </summary>
public static class LeanTween
{
    private static readonly List<LTDescr> running = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Start(gameObject, time, () => gameObject.transform.position = to);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Start(gameObject, time, () => gameObject.transform.localPosition = to);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Start(gameObject, time, () => gameObject.transform.localScale = to);
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Start(canvasGroup, time, () => canvasGroup.alpha = to);
    }

    private static LTDescr Start(Object target, float time, Action setEndValue)
    {
        LTDescr descr = new LTDescr { target = target, time = time, setEndValue = setEndValue };
        running.Add(descr);
        EngineLoop.Frame -= Tick;
        EngineLoop.Frame += Tick;
        return descr;
    }

    /// <summary>
    /// Unlike LeanTween, which moves the value along over the tween's time, this stub leaves it
    /// alone until delay plus time have passed in game time, then sets the end value in one step.
    /// </summary>
    private static void Tick()
    {
        foreach (LTDescr descr in running.ToArray())
        {
            if (!descr.target)
            {
                running.Remove(descr);
                continue;
            }
            descr.passed += Time.deltaTime;
            if (descr.passed < descr.delay + descr.time)
            {
                continue;
            }
            running.Remove(descr);
            descr.setEndValue();
            descr.onComplete?.Invoke();
        }
    }
}
