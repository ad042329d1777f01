using System.Collections.Generic;
using solrezo.BaseController;
using solrezo.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// FightTab of HomeScene: the level list with its cell prefab, the level detail (raid) screen
    /// with its raid popup, and the list of maps that drop a material.
    /// </summary>
    public static class FightTab
    {
        public static void Build(GameObject parent)
        {
            GameObject cell = EngineLoop.MakePrefab(new GameObject("LevelCell"));
            Fields.Set(cell.AddComponent<LevelCellUI>(), "listStar", Children(cell.transform, "star", 3));

            PopupRaid popup = Fields.Child(parent.transform, "PopupRaid").AddComponent<PopupRaid>();
            Fields.Set(popup, "listRewardUI", new List<ItemEndGameRewardUI> { Reward(popup.transform, "reward") });
            popup.gameObject.SetActive(false);

            RaidLevelController raid = Fields.Child(parent.transform, "RaidLevel").AddComponent<RaidLevelController>();
            Image[] stars = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Fields.Child(raid.transform, "star" + (i + 1)).AddComponent<Image>();
            }
            Fields.Set(raid, "_stars", stars);
            Fields.Set(raid, "_starOn", new Sprite { name = "starOn" });
            Fields.Set(raid, "_starOff", new Sprite { name = "starOff" });
            Fields.Set(raid, "itemCoins", Reward(raid.transform, "itemCoins"));
            Fields.Set(raid, "itemGems", Reward(raid.transform, "itemGems"));
            Fields.Set(raid, "listBonusRecipeUI", new[] { Reward(raid.transform, "recipe1"), Reward(raid.transform, "recipe2") });
            Fields.Set(raid, "listMaterialsItemUI", new[] { Reward(raid.transform, "material1"), Reward(raid.transform, "material2") });
            Fields.Set(raid, "listLevelModeSelect", Children(raid.transform, "modeSelect", 3));
            Fields.Set(raid, "_raidPopup", popup);
            raid.gameObject.SetActive(false);

            LevelListController list = Fields.Child(parent.transform, "LevelList").AddComponent<LevelListController>();
            Fields.Set(list, "levelCellPrefab", cell);
            Fields.Set(list, "raidLevelController", raid);

            GameObject mapCollect = new GameObject("MapCollect");
            MapCollectCell[] cells = new MapCollectCell[4];
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = Fields.Child(mapCollect.transform, "mapCell" + (i + 1)).AddComponent<MapCollectCell>();
            }
            Fields.Set(mapCollect.AddComponent<MapCollectController>(), "listCollectCell", cells);
            Fields.Child(mapCollect.transform, "btnClose").AddComponent<Button>().onClick.AddListener(() => GamePopupController.GetInstance().ClosePopup());
            mapCollect.SetActive(false);
        }

        private static GameObject[] Children(Transform parent, string name, int count)
        {
            GameObject[] list = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                list[i] = Fields.Child(parent, name + (i + 1));
            }
            return list;
        }

        private static ItemEndGameRewardUI Reward(Transform parent, string name)
        {
            return Fields.Child(parent, name).AddComponent<ItemEndGameRewardUI>();
        }
    }
}
