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

            PopupRaid popup = Fields.Child<PopupRaid>(parent.transform, "PopupRaid");
            Fields.Set(popup, "listRewardUI", new List<ItemEndGameRewardUI> { Fields.Reward(popup.transform, "reward") });
            popup.gameObject.SetActive(false);

            RaidLevelController raid = Fields.Child<RaidLevelController>(parent.transform, "RaidLevel");
            Image[] stars = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Fields.Child<Image>(raid.transform, "star" + (i + 1));
            }
            Fields.Set(raid, "_stars", stars);
            Fields.Set(raid, "_starOn", new Sprite { name = "starOn" });
            Fields.Set(raid, "_starOff", new Sprite { name = "starOff" });
            Fields.Set(raid, "itemCoins", Fields.Reward(raid.transform, "itemCoins"));
            Fields.Set(raid, "itemGems", Fields.Reward(raid.transform, "itemGems"));
            Fields.Set(raid, "listBonusRecipeUI", new[] { Fields.Reward(raid.transform, "recipe1"), Fields.Reward(raid.transform, "recipe2") });
            Fields.Set(raid, "listMaterialsItemUI", new[] { Fields.Reward(raid.transform, "material1"), Fields.Reward(raid.transform, "material2") });
            Fields.Set(raid, "listLevelModeSelect", Children(raid.transform, "modeSelect", 3));
            Fields.Add<Button>(raid, "btnRaidX1").onClick.AddListener(() => raid.RaidLevel(1));
            Fields.Add<Button>(raid, "btnRaidX10").onClick.AddListener(() => raid.RaidLevel(10));
            raid.gameObject.SetActive(false);

            LevelListController list = Fields.Child<LevelListController>(parent.transform, "LevelList");
            Fields.Set(list, "levelCellPrefab", cell);

            GameObject mapCollect = new GameObject("MapCollect");
            MapCollectCell[] cells = new MapCollectCell[4];
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = Fields.Child<MapCollectCell>(mapCollect.transform, "mapCell" + (i + 1));
            }
            Fields.Set(mapCollect.AddComponent<MapCollectController>(), "listCollectCell", cells);
            Fields.Button(mapCollect.transform, "btnClose", () => GamePopupController.GetInstance().ClosePopup());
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
    }
}
