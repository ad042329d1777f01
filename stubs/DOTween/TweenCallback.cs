// Stand-in for DOTween's DG.Tweening.TweenCallback (not rebuilt).
namespace DG.Tweening
{
    /// <summary>
    /// Callback run by a tween.
    /// </summary>
    public delegate void TweenCallback();
}
