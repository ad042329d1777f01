using System.Collections.Generic;
using solrezo.Character;
using solrezo.ResourceObject;
using UnityEngine;

namespace solrezo.model
{
    [SelectionBaseAttribute]
    public class EnemyModel
    {
        public string name;
        public string description;
        public int charID;
        public int level;
        public int evolutionLevel;
        public float speed;
        public float extraHighSpeed;
        public float damage;
        public float atkRate;
        public float crit;
        public float blood;
        public float slow;
        public float stun;
        public float armor;
        public float atkRange;
        public float fallBack;
        public float percentEffect; //% sát thương/% phục hồi/% tăng máu
        public float regain; //% hồi máu dựa trên sát thương gây ra
        public EnemyType enemyType;
        public DamageType damageType;
        public bool isSelect;

        private Texture2D sprite;

        public string spritePath;
        /// <summary>
        /// The fixed gold reward for a kill, entered by hand; minCoinRefund and maxcoinRefund bound
        /// a range.
        /// </summary>
        public int coinRefund; //Số gold nhận được khi tiêu diệt được quái vật, được nhập thủ công
        public int minCoinRefund;
        public int maxcoinRefund;
        public float trueBlood; //Máu thật nhận được khi tiêu diệt thành công
        public List<EvolutionLevel> evolutionList = new List<EvolutionLevel>();
        public List<LevelUpCharacter> levelUpList = new List<LevelUpCharacter>();
        public List<SkillModel> skillList = new List<SkillModel>();
    }
}
