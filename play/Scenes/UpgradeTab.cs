using System.Collections.Generic;
using solrezo.BaseController;
using solrezo.Character;
using Solrezo.DK.Hero;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>UpgradeTab of HomeScene: the castle, its lineup slots and the hero lists, as the saved scene holds them.</summary>
    public static class UpgradeTab
    {
        private static readonly string[] SlotNames = { "mainHero", "leftHero1", "rightHero1", "leftHero2", "rightHero2" };
        private static readonly int[] SlotX = { 0, -2, 2, -4, 4 };

        public static void Build(GameObject parent)
        {
            if (Camera.main == null)
            {
                new GameObject("Main Camera").AddComponent<Camera>();
            }
            CastleController castle = Child(parent, "CastleController").AddComponent<CastleController>();
            CastleSlotUI slots = Child(parent, "CastleSlotUI").AddComponent<CastleSlotUI>();
            ListMainHeroTabCastleUI heroList = Child(parent, "heroTab").AddComponent<ListMainHeroTabCastleUI>();
            GameObject supportTab = Child(parent, "supportTab");
            supportTab.SetActive(false);
            ListAlliesUI allyList = supportTab.AddComponent<ListAlliesUI>();

            HeroUIController heroUI = HeroPanel(parent, slots);
            Set(castle, "heroUISelect", heroUI);
            Set(castle, "castleSlotUI", slots);
            Set(castle, "lblUpgradeGem", Label(Child(castle.gameObject, "upgradeGem"), "lblUpgradeGem"));
            Set(castle, "lblUpgradeCoin", Label(Child(castle.gameObject, "upgradeCoin"), "lblUpgradeCoin"));
            GameObject heroSelect = Child(castle.gameObject, "heroSelect");
            heroSelect.AddComponent<MoveHeroUI>();
            heroSelect.SetActive(false);
            Set(castle, "heroSelect", heroSelect);
            Child(castle.gameObject, "btnUpgrade").AddComponent<Button>().onClick.AddListener(castle.UpgradeCastle);

            Set(heroList, "heroUI", heroUI);
            Set(heroList, "mainHeroCellPrefabs", Cell("mainHeroCell"));
            Set(allyList, "alliesCellPrefabs", Cell("allyCell"));
            HeroSupportDetailUI allyUI = Child(supportTab, "alliesUI").AddComponent<HeroSupportDetailUI>();
            Set(allyUI, "_heroUI", Figure(allyUI.gameObject));
            GameObject allyEquip = EquipButton(allyUI.gameObject, () => slots.EquipAlliesHero(allyUI));
            Label(allyEquip, "label");
            Set(allyUI, "btnEquip", allyEquip);
            Set(allyList, "alliesUI", allyUI);

            Set(slots, "heroTab", heroList.gameObject);
            Set(slots, "supportTab", supportTab);
            Set(slots, "listAlliesUI", allyList);
            Set(slots, "lisHeroUI", heroList);
            GameObject[] marks = new GameObject[SlotNames.Length];
            for (int i = 0; i < SlotNames.Length; i++)
            {
                int slotID = i;
                GameObject go = Child(slots.gameObject, SlotNames[i]);
                go.transform.localPosition = new Vector3(SlotX[i], 0, 0);
                HeroInCastleUI slot = go.AddComponent<HeroInCastleUI>();
                Set(slot, "slotID", slotID);
                Set(slot, "_heroUI", Figure(go));
                GameObject iconChoose = Child(go, "iconChoose");
                iconChoose.GetComponent<RectTransform>().sizeDelta = new Vector2(1.5f, 1.5f);
                iconChoose.SetActive(false);
                Set(slot, "iconChoose", iconChoose);
                marks[i] = Child(go, "selected");
                Set(slots, SlotNames[i], slot);
                go.AddComponent<Button>().onClick.AddListener(() =>
                {
                    heroList.gameObject.SetActive(slotID == 0);
                    supportTab.SetActive(false);
                    slots.SelectHeroInLineUp(slotID);
                    if (slotID > 0)
                    {
                        allyList.SellectAllies(slot);
                    }
                });
            }
            Set(slots, "heroSelectObjs", marks);
        }

        /// <summary>The castle tab's main-hero preview; its Equip button makes the shown hero the main one.</summary>
        private static HeroUIController HeroPanel(GameObject parent, CastleSlotUI slots)
        {
            GameObject go = Child(parent, "heroUI");
            HeroUIController ui = go.AddComponent<HeroUIController>();
            Set(ui, "_evolutionStars", new[] { Child(go, "star1"), Child(go, "star2"), Child(go, "star3") });
            Set(ui, "_heroUI", Figure(go));
            Set(ui, "listSkillUI", Child(go, "listSkillUI").AddComponent<ListSkillUIController>());
            Set(ui, "upgradeHeroController", Child(go, "upgradeHeroController").AddComponent<UpgradeHeroController>());
            foreach (string slot in new[] { "_itemEquipWeapon", "_itemEquipArmor", "_itemEquipArtifact" })
            {
                Set(ui, slot, Child(go, slot).AddComponent<ItemEquipController>());
            }
            GameObject equip = EquipButton(go, () => slots.EquipMainHero(ui));
            Child(equip, "label").AddComponent<TextMeshProUGUI>();
            Set(ui, "btnEquip", equip);
            return ui;
        }

        /// <summary>A hero cell prefab; pressing it picks that hero (and starts its drag onto a slot).</summary>
        private static GameObject Cell(string name)
        {
            GameObject cell = EngineLoop.MakePrefab(new GameObject(name));
            cell.AddComponent<Button>();
            SavedClick click = cell.AddComponent<SavedClick>();
            click.target = cell.AddComponent<HeroCellTabCastleUI>();
            click.method = "SelectHero";
            return cell;
        }

        private static GameObject EquipButton(GameObject parent, UnityEngine.Events.UnityAction action)
        {
            GameObject go = Child(parent, "btnEquip");
            go.AddComponent<Button>().onClick.AddListener(action);
            return go;
        }

        /// <summary>A hero's animated figure: one skeleton asset per hero id.</summary>
        private static HeroOutGameUI Figure(GameObject parent)
        {
            GameObject go = Child(parent, "heroFigure");
            SkeletonGraphic skeleton = go.AddComponent<SkeletonGraphic>();
            skeleton.skeletonDataAsset = new SkeletonDataAsset();
            HeroOutGameUI figure = go.AddComponent<HeroOutGameUI>();
            Set(figure, "_skeletonGraphic", skeleton);
            Set(figure, "_weaponManager", go.AddComponent<HeroWeaponManager>());
            var assets = new List<SkeletonDataAsset>();
            for (int i = 0; i < 10; i++)
            {
                assets.Add(new SkeletonDataAsset());
            }
            Set(figure, "listHeroDataAsset", assets);
            return figure;
        }

        private static Text Label(GameObject parent, string name) => Child(parent, name).AddComponent<Text>();

        private static GameObject Child(GameObject parent, string name) => Fields.Child(parent.transform, name);

        private static void Set(object owner, string field, object value) => Fields.Set(owner, field, value);
    }
}
