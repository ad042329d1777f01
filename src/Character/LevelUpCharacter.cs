/*
 * Holds one row of per-level hero stats, numbered by stt and tied to an evolution step: damage,
 * range, reload, crowd-control, attack, crit, health, armor and effect values.
 */
using solrezo.model;
using UnityEngine;

namespace solrezo.Character
{
    [SelectionBaseAttribute]
    public class LevelUpCharacter
    {
        public int stt;
        public int evolutionID; //thiet lap phai bat dau tu 1
        public float damage;
        public float regain;
        public float range;
        public float timeReload;
        public float slow;
        public float stun;
        public float fallBack;
        public float atkRate;
        public float atkRange;
        public float crit;
        public float critRate;
        public float blood;
        public float armor;
        public float percentEffect;
    }
}
