namespace solrezo.enemy
{
    /// <summary>
    /// Battle-wide enemy buff: extra enemy damage in percent, cleared when a level starts.
    /// </summary>
    public class EnemyBulf
    {
        private static EnemyBulf instance;

        public float damageBulf;

        public static EnemyBulf GetInstance()
        {
            if (instance == null)
            {
                instance = new EnemyBulf();
            }
            return instance;
        }

        public void ResetBulf()
        {
            damageBulf = 0;
        }
    }
}
