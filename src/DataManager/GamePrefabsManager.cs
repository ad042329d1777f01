/*
 * Holds the sprites and enemy prefabs set in the inspector and hands them out through a static
 * instance that Awake sets, so GetInstance returns null until the scene object has woken. The list
 * getters return the stored lists themselves, not copies. GetBonusItemSprite picks a reward's
 * icon: item rewards load their sprite from Resources through the item catalogue, heroes and
 * allies index their lists by id minus one, loot boxes go through LootBoxManager to their chest
 * type, and currencies use fixed sprites.
 */
using System.Collections.Generic;
using solrezo.Items;
using solrezo.model;
using Solrezo.Base.Extensions;
using UnityEngine;

namespace solrezo.DataManager
{
    /// <summary>
    /// Art and prefab lists set in the scene: rarity frames by GameItemsType, loot boxes by
    /// treasure type, castles by level - 1, hero portraits by charID - 1, enemy prefabs by
    /// enemy id - 1, and the icon of any reward.
    /// </summary>
    public class GamePrefabsManager : MonoBehaviour
    {
        private static GamePrefabsManager instance;

        public GameObject[] enemyPrefabs;

        [SerializeField] private List<Sprite> listImgRareBg = new List<Sprite>();
        [SerializeField] private List<Sprite> listImgRareBoder = new List<Sprite>();
        [SerializeField] private List<Sprite> listImgLootBoxes = new List<Sprite>();
        [SerializeField] private List<Sprite> listImgCastle = new List<Sprite>();
        [SerializeField] private List<Sprite> listImgMainHero = new List<Sprite>();
        [SerializeField] private List<Sprite> listImgSupport = new List<Sprite>();
        [SerializeField] private Sprite imgCoins, imgGem, imgRaidTicket, imgRecipe;

        public static GamePrefabsManager GetInstance()
        {
            return instance;
        }

        private void Awake()
        {
            // A later Awake overwrites the instance, so the most recent object to wake is the one
            // returned.
            instance = this;
        }

        public List<Sprite> GetListImgRareBg()
        {
            return listImgRareBg;
        }

        public List<Sprite> GetListImgRareBoder()
        {
            return listImgRareBoder;
        }

        public List<Sprite> GetlistImgLootBoxes()
        {
            return listImgLootBoxes;
        }

        public List<Sprite> GetlistImgCastle()
        {
            return listImgCastle;
        }

        public List<Sprite> GetListImgMainHero()
        {
            return listImgMainHero;
        }

        public List<Sprite> GetListImgSupport()
        {
            return listImgSupport;
        }

        public Sprite GetBonusItemSprite(BonusItems item)
        {
            switch (item.bonusItemTypes)
            {
                case BonusItems.BonusItemType.ItemWeapon:
                case BonusItems.BonusItemType.ItemArmor:
                case BonusItems.BonusItemType.ItemArtifact:
                case BonusItems.BonusItemType.Material:
                    // The item's spritePath, passed through RemoveRedundantResourceLink, is the
                    // Resources path that is loaded.
                    ItemModel itemModel = GameDataManager.GetInstance().GetItemWithId(item.itemID);
                    return Resources.Load<Sprite>(itemModel.spritePath.RemoveRedundantResourceLink());
                case BonusItems.BonusItemType.MainHero:
                    // itemID 1 reads index 0, so the list must hold one sprite per id, in id
                    // order.
                    return listImgMainHero[item.itemID - 1];
                case BonusItems.BonusItemType.AllyHero:
                    return listImgSupport[item.itemID - 1];
                case BonusItems.BonusItemType.LootBox:
                    // The chest's treasureType, cast to int, is the index into the loot box
                    // sprites.
                    return listImgLootBoxes[(int)LootBoxManager.GetInstance().GetTreaSureModelWithID(item.itemID).treasureType];
                case BonusItems.BonusItemType.Coins:
                    return imgCoins;
                case BonusItems.BonusItemType.Gem:
                    return imgGem;
                case BonusItems.BonusItemType.RaidTicket:
                    return imgRaidTicket;
                case BonusItems.BonusItemType.Recipe:
                    return imgRecipe;
            }
            // Any reward type not listed above has no icon and gets null.
            return null;
        }
    }
}
