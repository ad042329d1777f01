/*
 * Describes a playable level and rolls its rewards. LevelModel holds the enemy waves, star
 * rewards, raid rewards and the drop tables for recipes and materials. Its Get methods either read
 * these fields or roll Unity's random numbers against percent rates chosen by leveMode. Rolled
 * drops come back as new copies, so the level's own tables are not changed. LevelSaveModel and
 * ListLevelSave map a zone and level id to a saved level entry, and WaveModel with EnemyWaveModel
 * lists each wave's enemies and their positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solrezo.Items;
using UnityEngine;

namespace solrezo.model
{
    /// <summary>
    /// One recipe drop entry: recipeRate, recipeRateNormal and recipeRateHard are percent chances
    /// for easy, normal and hard mode, and numbRecipe is rolled between the min and max counts.
    /// </summary>
    public class BonusRecipe
    {
        public int recipeID;
        public float recipeRate;
        public float recipeRateNormal;
        public float recipeRateHard;
        public int numbRecipe;
        public int maxNumbRecipe;
        public int minNumbRecipe;

        /// <summary>
        /// Copies all seven fields, so the copy can get a new numbRecipe without touching the
        /// original.
        /// </summary>
        public void CopyFromOther(BonusRecipe _other)
        {
            recipeID = _other.recipeID;
            recipeRate = _other.recipeRate;
            numbRecipe = _other.numbRecipe;
            maxNumbRecipe = _other.maxNumbRecipe;
            minNumbRecipe = _other.minNumbRecipe;
            recipeRateNormal = _other.recipeRateNormal;
            recipeRateHard = _other.recipeRateHard;
        }
    }

    /// <summary>
    /// A material drop entry laid out like BonusRecipe: a percent chance per mode and a count
    /// range.
    /// </summary>
    public class BonusMaterial
    {
        public int materialId;
        public float materialRate;
        public float materialRateNormal;
        public float materialRateHard;
        public int numbMaterial;
        public int maxNumbMaterial;
        public int minNumbMaterial;

        /// <summary>
        /// Copies every field of _other into this instance; GetListBonusMaterial uses it to roll on
        /// a copy.
        /// </summary>
        public void GetdataFromOther(BonusMaterial _other)
        {
            materialId = _other.materialId;
            materialRate = _other.materialRate;
            materialRateNormal = _other.materialRateNormal;
            materialRateHard = _other.materialRateHard;
            numbMaterial = _other.numbMaterial;
            maxNumbMaterial = _other.maxNumbMaterial;
            minNumbMaterial = _other.minNumbMaterial;
        }
    }

    /// <summary>
    /// An enemy id with a count, as listed in listEnemyGoal.
    /// </summary>
    public class EnemyGoal
    {
        public int enemyID;
        public int enemyNumb;
    }

    [SelectionBaseAttribute]
    public class LevelModel
    {
        public int id;
        public int zoneId;
        public LevelType Type; //loại level
        public string LevelDescription;
        public int bonusCoin3Star;
        public int bonusCoin2Star;
        public int bonusCoin1Star;
        public int bonusGem3Star;
        public int bonusGem2Star;
        public int bonusGem1star;
        public List<EnemyGoal> listEnemyGoal = new List<EnemyGoal>();
        public List<BonusMaterial> listBonusMaterial = new List<BonusMaterial>(); //ITEM NGUYÊN LIỆU TĂNG CẤP
        public List<BonusRecipe> listBonusRecipe = new List<BonusRecipe>();
        public int dailyPlay; //số lần chơi mỗi ngày
        public int raidTicket; //vé càn quét
        public List<WaveModel> listWaveLevel = new List<WaveModel>();
        public int stamina;
        public float raidTicketRate; //tỷ lệ rơi ra Ticket khi càn quét
        public int minCoinRaid; //số gold tối thiểu rơi ra khi càn quét level
        public int maxCoinRaid;
        public int coinRaidRate;
        public int minGemRaid; //số gem tối thiểu rơi ra khi càn quét level
        public int maxGemRaid;
        public int gemRaidRate;
        public LevelMode leveMode;
        public int unlockAlliesID; //this is ID of unlocked Ally Hero in levelUnlockAlly

        #region EasyMode

        /// <summary>
        /// Default multipliers per difficulty: 1 for easy, 1.5 for normal and 2 for hard.
        /// </summary>
        public float easyFactor = 1;

        #endregion

        #region NormalMode

        public float normalFactor = 1.5f;

        #endregion

        #region HardMode

        public float hardFactor = 2;

        #endregion

        /// <summary>
        /// Counts enemies across all waves; the result is zero when there are no waves.
        /// </summary>
        public int GetLeveEnemyAmount()
        {
            return listWaveLevel.Sum(l => l.listEnemy.Count);
        }

        /// <summary>
        /// index must be a valid wave index, or the list indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int GetWaveEnemyAmount(int index)
        {
            return listWaveLevel[index].listEnemy.Count;
        }

        /// <summary>
        /// An index past the last wave reports no boss instead of throwing; a negative index still
        /// throws.
        /// </summary>
        public bool CheckWaveHasBoss(int index)
        {
            if (index >= listWaveLevel.Count)
            {
                return false;
            }
            return listWaveLevel[index].listEnemy.Find(e => e.isBoss) != null;
        }

        public float GetAllTimeTakeToSpawn()
        {
            // Adds 20 to the summed wave delays: three waves at the default delay of 1 give 3 + 20
            // = 23.
            return listWaveLevel.Sum(w => w.delayTime) + 20;
        }

        /// <summary>
        /// Star counts other than 1 to 3 give no coins; GetBonusGem follows the same rule.
        /// </summary>
        public int GetBonusCoins(int numbStar)
        {
            switch (numbStar)
            {
                case 1:
                    return bonusCoin1Star;

                case 2:
                    return bonusCoin2Star;

                case 3:
                    return bonusCoin3Star;

                default:
                    return 0;
            }
        }

        public int GetBonuRaidCoin()
        {
            // coinRaidRate is a percent, so 30 gives a 30% chance. The int Random.Range excludes
            // maxCoinRaid, so min 10 and max 20 yield 10 to 19, and equal bounds yield the min.
            if (UnityEngine.Random.value * 100 < coinRaidRate)
            {
                return UnityEngine.Random.Range(minCoinRaid, maxCoinRaid);
            }
            else
            {
                return 0;
            }
        }

        public int GetBonusGem(int numbStar)
        {
            switch (numbStar)
            {
                case 1:
                    return bonusGem1star;

                case 2:
                    return bonusGem2Star;

                case 3:
                    return bonusGem3Star;

                default:
                    return 0;
            }
        }

        public int GetBonusRaidGem()
        {
            // Same roll as GetBonuRaidCoin, with gemRaidRate as the percent and maxGemRaid
            // excluded.
            if (UnityEngine.Random.value * 100 < gemRaidRate)
            {
                return UnityEngine.Random.Range(minGemRaid, maxGemRaid);
            }
            else
            {
                return 0;
            }
        }

        public List<BonusRecipe> GetBonusRecipe()
        {
            // A null or empty table gives an empty list, never null.
            if (listBonusRecipe == null || listBonusRecipe.Count == 0)
            {
                return new List<BonusRecipe>();
            }

            float _rate = 0f;
            List<BonusRecipe> _listRecipeTemp = new List<BonusRecipe>();
            for (int i = 0; i < listBonusRecipe.Count; i++)
            {
                _rate = UnityEngine.Random.value;
                float _recipeRate = 0f;
                // Each recipe rolls on its own. The rate field for the current mode is divided by
                // 100, so 25 means a 25% chance. A mode other than Easy, Normal or Hard keeps the
                // rate at 0 and drops nothing.
                switch (leveMode)
                {
                    case LevelMode.Easy:
                        _recipeRate = listBonusRecipe[i].recipeRate / 100f;
                        //if level mode is easy , apply easy amount item
                        break;
                    case LevelMode.Normal:
                        _recipeRate = listBonusRecipe[i].recipeRateNormal / 100f;
                        break;
                    case LevelMode.Hard:
                        _recipeRate = listBonusRecipe[i].recipeRateHard / 100f;
                        break;
                }

                if (_rate < _recipeRate)
                {
                    BonusRecipe _recipeTemp = new BonusRecipe();
                    _recipeTemp.CopyFromOther(listBonusRecipe[i]);
                    // The count is rolled on the copy with an exclusive max, and a roll of 0 is
                    // still added, unlike for materials.
                    _recipeTemp.numbRecipe = UnityEngine.Random.Range(_recipeTemp.minNumbRecipe, _recipeTemp.maxNumbRecipe);
                    _listRecipeTemp.Add(_recipeTemp);
                }
            }

            return _listRecipeTemp;
        }

        public List<BonusMaterial> GetListBonusMaterial()
        {
            List<BonusMaterial> _listBonus = new List<BonusMaterial>();
            for (int i = 0; i < listBonusMaterial.Count; i++)
            {
                // The entry is copied before rolling, so the template in listBonusMaterial keeps
                // its numbMaterial.
                BonusMaterial _bonus = new BonusMaterial();
                _bonus.GetdataFromOther(listBonusMaterial[i]);
                float _rate = UnityEngine.Random.value;
                float _rateItem = 0f;
                switch (leveMode)
                {
                    case LevelMode.Easy:
                        _rateItem = _bonus.materialRate / 100f;
                        //if level mode is easy , apply easy amount item
                        break;
                    case LevelMode.Normal:
                        _rateItem = _bonus.materialRateNormal / 100f;
                        break;
                    case LevelMode.Hard:
                        _rateItem = _bonus.materialRateHard / 100f;
                        break;
                }

                if (_rate < _rateItem)
                {
                    _bonus.numbMaterial = UnityEngine.Random.Range(_bonus.minNumbMaterial, _bonus.maxNumbMaterial);
                    // A rolled count of 0 is dropped, so every returned material has at least one
                    // unit.
                    if (_bonus.numbMaterial > 0)
                    {
                        _listBonus.Add(_bonus);
                    }
                }
            }
            return _listBonus;
        }
    }

    /// <summary>
    /// Links a level id, zone and mode to the path of its level JSON.
    /// </summary>
    [SelectionBaseAttribute]
    public class LevelSaveModel
    {
        public int id;
        public string levelMode;
        public string levelJsonPath;
        public int zoneID;

        public void CopyFromOther(LevelSaveModel _other)
        {
            id = _other.id;
            levelMode = _other.levelMode;
            levelJsonPath = _other.levelJsonPath;
            zoneID = _other.zoneID;
        }
    }

    [SelectionBaseAttribute]
    public class ListLevelSave
    {
        public List<LevelSaveModel> listLevelSaveModel = new List<LevelSaveModel>();

        /// <summary>
        /// Returns the first entry that matches both zone and level id, or null when none does.
        /// </summary>
        public LevelSaveModel GetLevel(int zone, int level)
        {
            return listLevelSaveModel.Find(l => l.zoneID.Equals(zone) && l.id.Equals(level));
        }
    }

    [SelectionBaseAttribute]
    public class EnemyWaveModel
    {
        public int enemyID;
        /// <summary>
        /// Spawn position of this enemy within its wave.
        /// </summary>
        public int posX;
        public int posY;
        public string spritePath;
        public bool isBoss;
    }

    [SelectionBaseAttribute]
    public class WaveModel
    {
        public int waveID;
        /// <summary>
        /// Starts at 1; GetAllTimeTakeToSpawn adds these delays up across waves.
        /// </summary>
        public float delayTime = 1;
        public List<EnemyWaveModel> listEnemy = new List<EnemyWaveModel>();
    }
}
