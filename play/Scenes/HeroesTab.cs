using solrezo.BaseController;
using solrezo.Items;
using solrezo.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Play
{
    /// <summary>
    /// HeroesTab of HomeScene: the main hero pages, the inventory (shared with the craft tab), the
    /// allies list with its detail panel, and the hero and item popups of GamePopupController.
    /// </summary>
    public static class HeroesTab
    {
        private const int MainHeroes = 3;
        private const int Allies = 9;

        public static void Build(GameObject parent)
        {
            ListHeroesController heroes = Fields.Child<ListHeroesController>(parent.transform, "listHeroes");
            ScrollRect scroll = Fields.Child<ScrollRect>(heroes.transform, "scrollPage");
            scroll.content = (RectTransform)Fields.Child(scroll.transform, "content").transform;
            Fields.Set(heroes, "scrollPage", scroll.gameObject.AddComponent<HorizontalScrollSnap>());
            heroes.heroSmallIcons = new GameObject[MainHeroes];
            for (int i = 0; i < MainHeroes; i++)
            {
                heroes.listHero.Add(SetupHeroPanel(Fields.Child<HeroUIController>(scroll.content, "heroPage" + i), true));
                heroes.heroSmallIcons[i] = Fields.Child(heroes.transform, "heroIcon" + i);
            }
            Fields.Hidden(heroes, "popupTutorial");
            Fields.Hidden(heroes, "popupTutorialEquipItems");
            Inventory(parent, heroes);
            AlliesPanel(parent, heroes.gameObject);
        }

        /// <summary>
        /// The insides of a hero panel: a page of this tab (live), or the hero panel of an item or
        /// offer detail popup, a preview whose Use and Upgrade buttons do nothing.
        /// </summary>
        public static HeroUIController SetupHeroPanel(HeroUIController page, bool live)
        {
            Transform t = page.transform;
            foreach (string slot in new[] { "_itemEquipWeapon", "_itemEquipArmor", "_itemEquipArtifact" })
            {
                ItemEquipController equip = Fields.Add<ItemEquipController>(page, slot);
                equip.gameObject.AddComponent<Button>().onClick.AddListener(equip.SelectItem);
            }
            Fields.Set(page, "_heroUI", Fields.Figure(t, MainHeroes));
            Transform stars = Fields.Child(t, "stars").transform;
            Fields.Set(page, "_evolutionStars", new[] { Fields.Child(stars, "star1"), Fields.Child(stars, "star2"), Fields.Child(stars, "star3") });
            ListSkillUIController skills = Fields.Child<ListSkillUIController>(t, "listSkill");
            for (int i = 0; i < 3; i++)
            {
                Fields.Child<SkillUIController>(skills.transform, "skill" + (i + 1));
            }
            Fields.Set(page, "listSkillUI", skills);
            Fields.Set(page, "btnUsed", Fields.Child<Text>(Fields.Button(t, "btnUse", live ? page.UsedHeroAction : null).transform, "btnUsed"));
            GameObject btnEquip = Fields.Child<Button>(t, "btnEquip").gameObject;
            Fields.Child<TextMeshProUGUI>(btnEquip.transform, "label");
            Fields.Set(page, "btnEquip", btnEquip);
            UpgradeHeroController upgrade = Fields.Child<UpgradeHeroController>(t, "upgradePanel");
            Button levelUp = Fields.Button(upgrade.transform, "btnLevelUp", live ? page.UpgradeHero : null);
            Fields.Set(upgrade, "btnUpgrade", levelUp);
            Fields.Set(page, "btnLevelUp", levelUp.gameObject);
            Fields.Set(page, "upgradeHeroController", upgrade);
            Button evolution = Fields.Button(t, "btnEvolution", live ? page.EvolutionHero : null);
            Fields.Set(page, "btnEvolution", evolution.gameObject);
            foreach (string cost in new[] { "goldEvolution", "gemEvolution" })
            {
                Fields.Child<Text>(Fields.Add(page, cost, evolution.transform).transform, "lblCost");
            }
            return page;
        }

        /// <summary>Four lists, one per item type, shown by their tab buttons; the weapon one first.</summary>
        private static void Inventory(GameObject parent, ListHeroesController heroes)
        {
            ListItemTabController tab = parent.transform.Find("listItemTab").gameObject.AddComponent<ListItemTabController>();
            GameObject cell = Fields.Prefab<ItemUI>("itemCell");
            string[] fields = { "listItemWeapon", "listItemArmor", "listItemArtifact", "listItemMetarial" };
            ItemType[] types = { ItemType.Weapon, ItemType.Armor, ItemType.Artifact, ItemType.Material };
            var lists = new ListItemUIController[4];
            for (int i = 0; i < 4; i++)
            {
                lists[i] = Fields.Add<ListItemUIController>(tab, fields[i]);
                Fields.Set(lists[i], "itemPrefabs", cell);
                Fields.Set(lists[i], "itemType", types[i]);
                lists[i].gameObject.SetActive(i == 0);
            }
            for (int i = 0; i < 4; i++)
            {
                int shown = i;
                Button button = Fields.Button(tab.transform, "btn" + types[i], () =>
                {
                    for (int j = 0; j < 4; j++)
                    {
                        lists[j].gameObject.SetActive(j == shown);
                    }
                });
                if (i == 0)
                {
                    Fields.Set(heroes, "_btnWeapon", button);
                }
            }
        }

        /// <summary>The allies list and detail, opened from the heroes tab in place of the hero pages.</summary>
        private static void AlliesPanel(GameObject parent, GameObject heroPages)
        {
            GameObject panel = Fields.Child(parent.transform, "alliesPanel");
            ListAlliesUI list = Fields.Child<ListAlliesUI>(panel.transform, "listAlliesUI");
            GameObject cell = Fields.Prefab<Button>("allyCell");
            cell.AddComponent<HeroCellTabCastleUI>();
            Fields.Set(list, "alliesCellPrefabs", cell);
            HeroSupportDetailUI detail = Fields.Child<HeroSupportDetailUI>(panel.transform, "allyDetail");
            Fields.Set(list, "alliesUI", detail);
            SetupAllyPanel(detail, panel, true);
            Fields.Button(parent.transform, "btnAllies", () =>
            {
                heroPages.SetActive(false);
                panel.SetActive(true);
            });
            Fields.Button(parent.transform, "btnHeroes", () =>
            {
                panel.SetActive(false);
                heroPages.SetActive(true);
            });
            panel.SetActive(false);
        }

        /// <summary>
        /// The insides of an ally detail panel, with its own skill panel; the Upgrade button works
        /// only on this tab's panel (live), not on a preview. Its equip button goes under
        /// equipParent: the list switches the panel off and on, and fills it while it is off.
        /// </summary>
        public static void SetupAllyPanel(HeroSupportDetailUI detail, GameObject equipParent, bool live)
        {
            Fields.Add<SkillAlliesUI>(detail, "allieSkillUI");
            Fields.Set(detail, "_heroUI", Fields.Figure(detail.transform, Allies));
            Fields.Set(detail, "lblUpgrade", Fields.Child<Text>(Fields.Button(detail.transform, "btnUpgrade", live ? detail.UpgradeHero : null).transform, "lblUpgrade"));
            GameObject equip = Fields.Child<Button>(equipParent.transform, "btnAllyEquip").gameObject;
            Fields.Child<Text>(equip.transform, "label");
            Fields.Set(detail, "btnEquip", equip);
        }

        /// <summary>
        /// GamePopupController's item popup (with its stat lines) and the level-up and evolution
        /// popups, each with a close button.
        /// </summary>
        public static void SetupPopups(PopupItemsController items, GameObject upgradeHero, GameObject evolutionHero)
        {
            GameItemDetail detail = Fields.Add<GameItemDetail>(items, "itemDetail");
            var lines = new ItemLineUI[6];
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = Fields.Child<ItemLineUI>(detail.transform, "itemLine" + i);
            }
            Fields.Set(detail, "listItemLineUI", lines);
            UpgradeHeroController upgrade = upgradeHero.AddComponent<UpgradeHeroController>();
            Fields.Set(upgrade, "btnUpgrade", Fields.Button(upgradeHero.transform, "btnUpgrade", upgrade.UpgradeHero));
            UpgradeHeroController evolve = evolutionHero.AddComponent<UpgradeHeroController>();
            Fields.Set(evolve, "btnUpgrade", Fields.Button(evolutionHero.transform, "btnEvolution", evolve.EvolutionHero));
            foreach (GameObject popup in new[] { items.gameObject, upgradeHero, evolutionHero })
            {
                Fields.Button(popup.transform, "btnClose", () => GamePopupController.GetInstance().ClosePopup());
            }
        }
    }
}
