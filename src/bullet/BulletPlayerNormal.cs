using solrezo.enemy;

namespace solrezo.bullet
{
    /// <summary>
    /// Normal shot of the heroes. A skill shot (pierce) passes through and hits every enemy on its
    /// line as a skill hit.
    /// </summary>
    public class BulletPlayerNormal : DirectionBullet
    {
        public bool pierce;

        public override void ResetFromPool()
        {
            base.ResetFromPool();
            pierce = false;
        }

        protected override void HitEnemy(Enemy enemy)
        {
            enemy.AttachByHero(_heroDataModel, pierce);
            if (!pierce)
            {
                Despawn();
            }
        }
    }
}
