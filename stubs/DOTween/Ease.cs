// Stand-in for DOTween's DG.Tweening.Ease (not rebuilt): only the eases the game names.
namespace DG.Tweening
{
    /// <summary>
    /// Easing curve of a tween; nothing is drawn, so it only records the choice.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutCubic
    }
}
