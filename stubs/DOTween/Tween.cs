// Stand-in for DOTween's DG.Tweening.Tween (not rebuilt): when its time is up in game time the end value is set and OnComplete runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// A running tween, advanced once per engine frame; it stops when its target is destroyed.
    /// </summary>
    public abstract class Tween
    {
        private static readonly List<Tween> running = new List<Tween>();

        private Object target;
        private float duration;
        private float elapsed;
        private Action setEndValue;
        internal Ease ease;
        internal TweenCallback onComplete;

        internal static T Start<T>(T tween, Object target, float duration, Action setEndValue) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            tween.setEndValue = setEndValue;
            running.Add(tween);
            EngineLoop.Frame -= Tick;
            EngineLoop.Frame += Tick;
            return tween;
        }

        private static void Tick()
        {
            foreach (Tween tween in running.ToArray())
            {
                if (!tween.target)
                {
                    running.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                if (tween.elapsed < tween.duration)
                {
                    continue;
                }
                running.Remove(tween);
                tween.setEndValue();
                tween.onComplete?.Invoke();
            }
        }
    }
}
