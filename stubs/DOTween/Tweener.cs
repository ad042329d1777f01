// Stand-in for DOTween's DG.Tweening.Tweener (not rebuilt).
namespace DG.Tweening
{
    /// <summary>
    /// A tween of one value towards an end value.
    /// </summary>
    public class Tweener : Tween
    {
    }
}
