using System.Collections.Generic;
using solrezo.BaseController;
using solrezo.Character;
using solrezo.Items;
using solrezo.UI;
using Solrezo.DK.Hero;
using Spine.Unity;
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
            ListHeroesController heroes = Add<ListHeroesController>(parent, "listHeroes");
            ScrollRect scroll = Add<ScrollRect>(heroes.gameObject, "scrollPage");
            scroll.content = (RectTransform)Child(scroll.gameObject, "content").transform;
            Fields.Set(heroes, "scrollPage", scroll.gameObject.AddComponent<HorizontalScrollSnap>());
            heroes.heroSmallIcons = new GameObject[MainHeroes];
            for (int i = 0; i < MainHeroes; i++)
            {
                heroes.listHero.Add(SetupHeroPanel(Add<HeroUIController>(scroll.content.gameObject, "heroPage" + i)));
                heroes.heroSmallIcons[i] = Child(heroes.gameObject, "heroIcon" + i);
            }
            Fields.Add(heroes, "popupTutorial").SetActive(false);
            Fields.Add(heroes, "popupTutorialEquipItems").SetActive(false);
            Inventory(parent, heroes);
            AlliesPanel(parent, heroes.gameObject);
        }

        /// <summary>
        /// The insides of a hero panel: a page of this tab, or the hero panel of an item or offer
        /// detail popup.
        /// </summary>
        public static HeroUIController SetupHeroPanel(HeroUIController page)
        {
            foreach (string slot in new[] { "_itemEquipWeapon", "_itemEquipArmor", "_itemEquipArtifact" })
            {
                ItemEquipController equip = Add<ItemEquipController>(page.gameObject, slot);
                equip.gameObject.AddComponent<Button>().onClick.AddListener(equip.SelectItem);
                Fields.Set(page, slot, equip);
            }
            Fields.Set(page, "_heroUI", Figure(page.gameObject, MainHeroes));
            GameObject stars = Child(page.gameObject, "stars");
            Fields.Set(page, "_evolutionStars", new[] { Child(stars, "star1"), Child(stars, "star2"), Child(stars, "star3") });
            ListSkillUIController skills = Add<ListSkillUIController>(page.gameObject, "listSkill");
            for (int i = 0; i < 3; i++)
            {
                Add<SkillUIController>(skills.gameObject, "skill" + (i + 1));
            }
            Fields.Set(page, "listSkillUI", skills);
            Fields.Set(page, "btnUsed", Label(Button(page.gameObject, "btnUse", page.UsedHeroAction).gameObject, "btnUsed"));
            GameObject btnEquip = Button(page.gameObject, "btnEquip", null).gameObject;
            Add<TextMeshProUGUI>(btnEquip, "label");
            Fields.Set(page, "btnEquip", btnEquip);
            UpgradeHeroController upgrade = Add<UpgradeHeroController>(page.gameObject, "upgradePanel");
            Button levelUp = Button(upgrade.gameObject, "btnLevelUp", page.UpgradeHero);
            Fields.Set(upgrade, "btnUpgrade", levelUp);
            Fields.Set(page, "btnLevelUp", levelUp.gameObject);
            Fields.Set(page, "upgradeHeroController", upgrade);
            GameObject evolution = Button(page.gameObject, "btnEvolution", page.EvolutionHero).gameObject;
            Fields.Set(page, "btnEvolution", evolution);
            foreach (string cost in new[] { "goldEvolution", "gemEvolution" })
            {
                GameObject costObj = Child(evolution, cost);
                Label(costObj, "lblCost");
                Fields.Set(page, cost, costObj);
            }
            return page;
        }

        /// <summary>The figure of a hero: a UI skeleton with one data asset per charID, and its weapon.</summary>
        private static HeroOutGameUI Figure(GameObject parent, int assets)
        {
            HeroOutGameUI figure = Add<HeroOutGameUI>(parent, "heroFigure");
            SkeletonGraphic skeleton = figure.gameObject.AddComponent<SkeletonGraphic>();
            skeleton.skeletonDataAsset = new SkeletonDataAsset();
            Fields.Set(figure, "_skeletonGraphic", skeleton);
            HeroWeaponManager weapon = figure.gameObject.AddComponent<HeroWeaponManager>();
            Fields.Set(weapon, "_defaultWeapon", new Sprite { name = "defaultWeapon" });
            Fields.Set(figure, "_weaponManager", weapon);
            var list = new List<SkeletonDataAsset>();
            for (int i = 0; i < assets; i++)
            {
                list.Add(new SkeletonDataAsset());
            }
            Fields.Set(figure, "listHeroDataAsset", list);
            return figure;
        }

        /// <summary>Four lists, one per item type, shown by their tab buttons; the weapon one first.</summary>
        private static void Inventory(GameObject parent, ListHeroesController heroes)
        {
            ListItemTabController tab = parent.transform.Find("listItemTab").gameObject.AddComponent<ListItemTabController>();
            Fields.Set(heroes, "listItemTab", tab);
            GameObject cell = new GameObject("itemCell");
            cell.AddComponent<ItemUI>();
            EngineLoop.MakePrefab(cell);
            string[] fields = { "listItemWeapon", "listItemArmor", "listItemArtifact", "listItemMetarial" };
            ItemType[] types = { ItemType.Weapon, ItemType.Armor, ItemType.Artifact, ItemType.Material };
            var lists = new ListItemUIController[4];
            for (int i = 0; i < 4; i++)
            {
                lists[i] = Add<ListItemUIController>(tab.gameObject, fields[i]);
                Fields.Set(lists[i], "itemPrefabs", cell);
                Fields.Set(lists[i], "itemType", types[i]);
                Fields.Set(tab, fields[i], lists[i]);
                lists[i].gameObject.SetActive(i == 0);
            }
            for (int i = 0; i < 4; i++)
            {
                int shown = i;
                Button button = Button(tab.gameObject, "btn" + types[i], () =>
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
            GameObject panel = Child(parent, "alliesPanel");
            ListAlliesUI list = Add<ListAlliesUI>(panel, "listAlliesUI");
            GameObject cell = new GameObject("allyCell");
            cell.AddComponent<Button>();
            cell.AddComponent<HeroCellTabCastleUI>();
            Fields.Set(list, "alliesCellPrefabs", EngineLoop.MakePrefab(cell));
            HeroSupportDetailUI detail = Add<HeroSupportDetailUI>(panel, "allyDetail");
            Fields.Set(list, "alliesUI", detail);
            SetupAllyPanel(detail, panel);
            Button(parent, "btnAllies", () =>
            {
                heroPages.SetActive(false);
                panel.SetActive(true);
            });
            Button(parent, "btnHeroes", () =>
            {
                panel.SetActive(false);
                heroPages.SetActive(true);
            });
            panel.SetActive(false);
        }

        /// <summary>
        /// The insides of an ally detail panel. Its equip button goes under equipParent: the list
        /// switches the panel off and on, and fills it while it is off.
        /// </summary>
        public static void SetupAllyPanel(HeroSupportDetailUI detail, GameObject equipParent)
        {
            Fields.Set(detail, "_heroUI", Figure(detail.gameObject, Allies));
            Fields.Set(detail, "lblUpgrade", Label(Button(detail.gameObject, "btnUpgrade", detail.UpgradeHero).gameObject, "lblUpgrade"));
            GameObject equip = Button(equipParent, "btnAllyEquip", null).gameObject;
            Label(equip, "label");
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
                lines[i] = Add<ItemLineUI>(detail.gameObject, "itemLine" + i);
            }
            Fields.Set(detail, "listItemLineUI", lines);
            UpgradeHeroController upgrade = upgradeHero.AddComponent<UpgradeHeroController>();
            Fields.Set(upgrade, "btnUpgrade", Button(upgradeHero, "btnUpgrade", upgrade.UpgradeHero));
            UpgradeHeroController evolve = evolutionHero.AddComponent<UpgradeHeroController>();
            Fields.Set(evolve, "btnUpgrade", Button(evolutionHero, "btnEvolution", evolve.EvolutionHero));
            foreach (GameObject popup in new[] { items.gameObject, upgradeHero, evolutionHero })
            {
                Button(popup, "btnClose", () => GamePopupController.GetInstance().ClosePopup());
            }
        }

        private static GameObject Child(GameObject parent, string name)
        {
            return Fields.Child(parent.transform, name);
        }

        private static T Add<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        private static Text Label(GameObject owner, string name)
        {
            return Add<Text>(owner, name);
        }

        /// <summary>A button whose click calls what the scene's event would.</summary>
        private static Button Button(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
        {
            Button button = Add<Button>(parent, name);
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }
    }
}
