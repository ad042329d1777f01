using solrezo.bullet;

namespace Solrezo.DK.Hero
{
    /// <summary>
    /// Rock thrown by the Ent ally: flies along its direction and hits the first enemy it touches.
    /// </summary>
    public class EntRockByDirection : DirectionBullet
    {
    }
}
