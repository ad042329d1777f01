/*
 * A lazily created holder that maps each game data catalogue to its TextAsset name under a
 * Resources folder. Every getter goes through Load, so a file is looked up when it is asked for,
 * not when the instance is made.
 */
using UnityEngine;

namespace solrezo.DataManager
{
    /// <summary>
    /// The game's data files under Resources, one getter per catalogue.
    /// </summary>
    public class GameTextAssets
    {
        private static GameTextAssets instance;

        public static GameTextAssets GetInstance()
        {
            if (instance == null)
            {
                instance = new GameTextAssets();
            }

            return instance;
        }

        /// <summary>
        /// The name is a path inside Resources without its extension; Unity returns null when no
        /// TextAsset has that name.
        /// </summary>
        private static TextAsset Load(string name)
        {
            return Resources.Load<TextAsset>(name);
        }

        /// <summary>
        /// Each call asks Resources again, so callers that need the text more than once can keep
        /// the returned asset.
        /// </summary>
        public TextAsset GetGameConfig() => Load("GameConfig");
        public TextAsset GetGameCharacters() => Load("Characters");
        public TextAsset GetGameAllies() => Load("Allies");
        public TextAsset GetGameItemsWeapon() => Load("ItemsWeapon");
        public TextAsset GetGameItemsArmor() => Load("ItemsArmor");
        public TextAsset GetGameItemsArtifact() => Load("ItemsArtifact");
        public TextAsset GetGameItemsMaterial() => Load("ItemsMaterial");
        public TextAsset GetgameEnemies() => Load("Enemies");
        public TextAsset GetGameCastle() => Load("Castle");
        public TextAsset GetListAllLevel() => Load("ListAllLevel");
        public TextAsset GetListCompleteQuest() => Load("CompleteQuest");
        public TextAsset GetListDailyQuest() => Load("DailyQuest");
        public TextAsset GetGame_craft_weapon_recipe() => Load("CraftWeaponRecipe");
        public TextAsset GetGame_craft_armor_recipe() => Load("CraftArmorRecipe");
        public TextAsset GetGame_craft_artifact_recipe() => Load("CraftArtifactRecipe");
        public TextAsset GetGame_craft_material_recipe() => Load("CraftMaterialRecipe");
    }
}
