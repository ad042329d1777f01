// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions (not rebuilt): the chained settings the game uses.
namespace DG.Tweening
{
    /// <summary>
    /// Chained tween settings.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
