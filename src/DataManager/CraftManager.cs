/*
 * Holds the crafting recipes in four lists (weapon, armor, artifact and material), each loaded
 * from a game text asset. On first access every list is loaded. Next, the player's saved craft
 * records from GameDataManager mark which recipes the player owns and how many they have crafted.
 * Each list is then sorted by its own SortListCraftModel. GetCraftModelByID picks a list from the
 * ID's range and searches it. ResetData drops the singleton, so the next access reloads the files
 * and applies the player data again.
 */
using System.Collections.Generic;
using solrezo.Character;
using FullSerializer;
using UnityEngine;
using solrezo.Items;
using solrezo;

namespace solrezo.DataManager
{
    public class CraftManager
    {
        static CraftManager instance;

        ListCraftRecipeModel listCraftWeaponModel;
        ListCraftRecipeModel listCraftArmorModel;
        ListCraftRecipeModel listCraftArtifactModel;
        ListCraftRecipeModel listCraftMaterialModel;

        /// <summary>
        /// These getters return the live lists, so flags set by CheckCraftPlayer are visible to
        /// callers.
        /// </summary>
        public List<CraftModel> GetListCraftWeapon()
        {
            return listCraftWeaponModel.listCraftModel;
        }

        public List<CraftModel> GetListCraftArmor()
        {
            return listCraftArmorModel.listCraftModel;
        }

        public List<CraftModel> GetListCraftArtifact()
        {
            return listCraftArtifactModel.listCraftModel;
        }

        public List<CraftModel> GetListCraftMaterial()
        {
            return listCraftMaterialModel.listCraftModel;
        }

        public static CraftManager GetInstance()
        {
            if (instance == null)
            {
                instance = new CraftManager();
                GameTextAssets gameTextAssets = GameTextAssets.GetInstance();

                fsSerializer fs = new fsSerializer();
                instance.listCraftWeaponModel = FileUtils.LoadJsonFileWithtextAsset<ListCraftRecipeModel>(fs, gameTextAssets.GetGame_craft_weapon_recipe());
                instance.listCraftArmorModel = FileUtils.LoadJsonFileWithtextAsset<ListCraftRecipeModel>(fs, gameTextAssets.GetGame_craft_armor_recipe());
                instance.listCraftArtifactModel = FileUtils.LoadJsonFileWithtextAsset<ListCraftRecipeModel>(fs, gameTextAssets.GetGame_craft_artifact_recipe());
                instance.listCraftMaterialModel = FileUtils.LoadJsonFileWithtextAsset<ListCraftRecipeModel>(fs, gameTextAssets.GetGame_craft_material_recipe());

                // GameDataManager must already hold player data here, since ownership is copied
                // from it before sorting.
                instance.CheckCraftPlayer(instance.listCraftWeaponModel.listCraftModel);
                instance.CheckCraftPlayer(instance.listCraftArmorModel.listCraftModel);
                instance.CheckCraftPlayer(instance.listCraftArtifactModel.listCraftModel);
                instance.CheckCraftPlayer(instance.listCraftMaterialModel.listCraftModel);

                instance.listCraftWeaponModel.SortListCraftModel();
                instance.listCraftArmorModel.SortListCraftModel();
                instance.listCraftArtifactModel.SortListCraftModel();
                instance.listCraftMaterialModel.SortListCraftModel();
            }

            return instance;
        }

        /// <summary>
        /// For each saved record, the first recipe in this list with the same ID gets isHave = true
        /// and the saved count. Records whose IDs are not in this list change nothing, which is why
        /// all four lists are passed in turn. Recipes without a record keep their loaded values.
        /// </summary>
        void CheckCraftPlayer(List<CraftModel> _listCraftCheck)
        {
            List<CraftDBModel> _listPlayerCraftModel = GameDataManager.GetInstance().playerData.listCraftModel;

            for (int i = 0; i < _listPlayerCraftModel.Count; i++)
            {
                CraftDBModel _craftDBModel = _listPlayerCraftModel[i];

                for (int j = 0; j < _listCraftCheck.Count; j++)
                {
                    if (_craftDBModel.craftID == _listCraftCheck[j].craftId)
                    {
                        _listCraftCheck[j].isHave = true;
                        _listCraftCheck[j].numbCraft = _craftDBModel.craftNumb;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Searches one list in order and returns null when the ID is absent.
        /// </summary>
        CraftModel GetCraftWithID(ListCraftRecipeModel _listCraftModel, int craftID)
        {
            for (int i = 0; i < _listCraftModel.listCraftModel.Count; i++)
            {
                if (_listCraftModel.listCraftModel[i].craftId == craftID)
                {
                    return _listCraftModel.listCraftModel[i];
                }
            }

            return null;
        }

        /// <summary>
        /// IDs up to 200 (including 0 and negatives) go to weapons, 201 to 400 to armor, 401 to 600
        /// to artifacts and 601 to 1000 to materials. For example, 450 searches the artifact list,
        /// while 1200 returns null without searching.
        /// </summary>
        public CraftModel GetCraftModelByID(int craftID)
        {
            if (craftID <= 200)
            {
                return GetCraftWithID(listCraftWeaponModel,craftID);
            }
            else
            if (craftID > 200 && craftID <= 400)
            {
                return GetCraftWithID(listCraftArmorModel,craftID);
            }
            else
            if (craftID > 400 && craftID <= 600)
            {
                return GetCraftWithID(listCraftArtifactModel,craftID);
            }
            else
            if (craftID > 600 && craftID <= 1000)
            {
                return GetCraftWithID(listCraftMaterialModel,craftID);
            }
            return null;
        }
        

        /// <summary>
        /// The next GetInstance builds a new manager and reloads all four recipe files.
        /// </summary>
        public void ResetData()
        {
            instance = null;
        }
    }
}
