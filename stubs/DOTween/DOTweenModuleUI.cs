// Stand-in for DOTween's DG.Tweening.DOTweenModuleUI (not rebuilt): UI shortcut tweens the game uses.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Shortcut tweens on UI components.
    /// </summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return Tween.Start(new Tweener(), target, duration, () => target.color = endValue);
        }
    }
}
