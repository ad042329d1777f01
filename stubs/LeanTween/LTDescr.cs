// Stand-in for LeanTween's LTDescr (not rebuilt): one tween; when its delay and time are up in game time the end value is set and the callback runs.
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Description of one running LeanTween tween.
/// </summary>
public class LTDescr
{
    internal Object target;
    internal float time;
    internal float delay;
    internal float passed;
    internal Action setEndValue;
    internal Action onComplete;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}
