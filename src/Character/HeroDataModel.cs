/*
 * Holds battle stats as plain fields. GetHeroData copies the current values of a HeroData into
 * them, and AdditionFromOther and ReduceFromOther add or subtract another model field by field. A
 * model added and later subtracted with the same other model returns to its earlier values, up to
 * float rounding.
 */
namespace solrezo.Character
{
    /// <summary>
    /// A flat set of a hero's battle stats (or of a buff's bonuses, with its duration).
    /// </summary>
    public class HeroDataModel
    {
        public float damage;
        public float atkRate;
        public float critRate;
        public float crit;
        public float armor;
        public float blood;
        public float atkRange;
        public float regain;
        public float slow;
        public float stun;
        public float fallBack;
        public float dpsDamage;
        /// <summary>
        /// Neither GetHeroData nor Add touches this field, so it keeps whatever value the caller
        /// sets.
        /// </summary>
        public float duration;

        /// <summary>
        /// Each value is computed fresh from the hero and its items, with percent bonuses already
        /// applied.
        /// </summary>
        public void GetHeroData(HeroData _heroData)
        {
            damage = _heroData.GetHeroDamage();
            atkRate = _heroData.GetHeroAtkRate();
            critRate = _heroData.GetHeroCritRate();
            crit = _heroData.GetHeroCrit();
            armor = _heroData.GetHeroArmor();
            blood = _heroData.GetHeroBlood();
            atkRange = _heroData.GetHeroRange();
            regain = _heroData.GetHeroRegain();
            slow = _heroData.GetHeroSlow();
            stun = _heroData.GetHeroStun();
            fallBack = _heroData.GetHeroFallBack();
            dpsDamage = _heroData.GetHeroDps();
        }

        public void AdditionFromOther(HeroDataModel _other)
        {
            Add(_other, 1);
        }

        public void ReduceFromOther(HeroDataModel _other)
        {
            Add(_other, -1);
        }

        /// <summary>
        /// The sign is +1 to add and −1 to subtract, which lets one field list serve both
        /// operations.
        /// </summary>
        private void Add(HeroDataModel _other, float sign)
        {
            damage += sign * _other.damage;
            atkRate += sign * _other.atkRate;
            critRate += sign * _other.critRate;
            crit += sign * _other.crit;
            armor += sign * _other.armor;
            blood += sign * _other.blood;
            atkRange += sign * _other.atkRange;
            regain += sign * _other.regain;
            slow += sign * _other.slow;
            stun += sign * _other.stun;
            fallBack += sign * _other.fallBack;
            dpsDamage += sign * _other.dpsDamage;
        }
    }
}
