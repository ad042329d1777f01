/*
 * Wires the castle tab. One hero preview panel is shared by the castle and the main-hero list. An
 * allies list lives on a support tab that starts hidden. Five lineup slots each report clicks to
 * CastleSlotUI. Slot 0 shows the main-hero list, while an ally slot is also handed to the allies
 * list. Both equip buttons call back into CastleSlotUI with the panel that shows the hero.
 */
using solrezo.BaseController;
using solrezo.Character;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>UpgradeTab of HomeScene: the castle, its lineup slots and the hero lists, as the saved scene holds them.</summary>
    public static class UpgradeTab
    {
        /// <summary>
        /// The index is the slotID: 0 is the main hero and 1 to 4 are allies. SlotX gives each
        /// slot's x position by the same index, so both arrays must keep the same length; for
        /// example, index 3, leftHero2, sits at x = -4.
        /// </summary>
        private static readonly string[] SlotNames = { "mainHero", "leftHero1", "rightHero1", "leftHero2", "rightHero2" };
        private static readonly int[] SlotX = { 0, -2, 2, -4, 4 };

        public static void Build(GameObject parent)
        {
            // Adds a camera only when Camera.main finds none.
            if (Camera.main == null)
            {
                new GameObject("Main Camera").AddComponent<Camera>();
            }
            CastleController castle = Fields.Child<CastleController>(parent.transform, "CastleController");
            CastleSlotUI slots = Fields.Child<CastleSlotUI>(parent.transform, "CastleSlotUI");
            ListMainHeroTabCastleUI heroList = Fields.Child<ListMainHeroTabCastleUI>(parent.transform, "heroTab");
            GameObject supportTab = Fields.Child(parent.transform, "supportTab");
            // Off at start, and every slot click below switches it off again.
            supportTab.SetActive(false);
            ListAlliesUI allyList = supportTab.AddComponent<ListAlliesUI>();

            // This one panel becomes both the castle's heroUISelect and the hero list's heroUI.
            HeroUIController heroUI = HeroPanel(parent, slots);
            Fields.Set(castle, "heroUISelect", heroUI);
            Fields.Set(castle, "lblUpgradeGem", Fields.Child<Text>(Fields.Child(castle.transform, "upgradeGem").transform, "lblUpgradeGem"));
            Fields.Set(castle, "lblUpgradeCoin", Fields.Child<Text>(Fields.Child(castle.transform, "upgradeCoin").transform, "lblUpgradeCoin"));
            Fields.Hidden(castle, "heroSelect").AddComponent<MoveHeroUI>();
            Fields.Button(castle.transform, "btnUpgrade", castle.UpgradeCastle);

            Fields.Set(heroList, "heroUI", heroUI);
            Fields.Set(heroList, "mainHeroCellPrefabs", Cell("mainHeroCell"));
            Fields.Set(allyList, "alliesCellPrefabs", Cell("allyCell"));
            HeroSupportDetailUI allyUI = Fields.Add<HeroSupportDetailUI>(allyList, "alliesUI");
            Fields.Set(allyUI, "_heroUI", Fields.Figure(allyUI.transform, 10));
            // The equip button calls back with allyUI, the detail panel that shows the chosen
            // ally.
            GameObject allyEquip = EquipButton(allyUI, () => slots.EquipAlliesHero(allyUI));
            Fields.Child<Text>(allyEquip.transform, "label");

            Fields.Set(slots, "heroTab", heroList.gameObject);
            Fields.Set(slots, "supportTab", supportTab);
            Fields.Set(slots, "listAlliesUI", allyList);
            // marks[i] is slot i's selected mark, handed over as heroSelectObjs in slot order.
            GameObject[] marks = new GameObject[SlotNames.Length];
            for (int i = 0; i < SlotNames.Length; i++)
            {
                // A per-iteration copy: C# shares the for variable across iterations, so a lambda
                // capturing i would see 5 on every click, one past the last slot.
                int slotID = i;
                HeroInCastleUI slot = Fields.Add<HeroInCastleUI>(slots, SlotNames[i]);
                GameObject go = slot.gameObject;
                go.transform.localPosition = new Vector3(SlotX[i], 0, 0);
                Fields.Set(slot, "slotID", slotID);
                Fields.Set(slot, "_heroUI", Fields.Figure(go.transform, 10));
                GameObject iconChoose = Fields.Hidden(slot, "iconChoose");
                iconChoose.GetComponent<RectTransform>().sizeDelta = new Vector2(1.5f, 1.5f);
                marks[i] = Fields.Child(go.transform, "selected");
                go.AddComponent<Button>().onClick.AddListener(() =>
                {
                    // For an ally slot (1 to 4), these two lines leave both the hero list and the
                    // support tab inactive before SelectHeroInLineUp and SellectAllies run. For
                    // slot 0, only the hero list is on.
                    heroList.gameObject.SetActive(slotID == 0);
                    supportTab.SetActive(false);
                    slots.SelectHeroInLineUp(slotID);
                    // Only ally slots reach the allies list; slot 0 gets just the hero list
                    // switched on above.
                    if (slotID > 0)
                    {
                        allyList.SellectAllies(slot);
                    }
                });
            }
            Fields.Set(slots, "heroSelectObjs", marks);
        }

        /// <summary>The castle tab's main-hero preview; its Equip button makes the shown hero the main one.</summary>
        private static HeroUIController HeroPanel(GameObject parent, CastleSlotUI slots)
        {
            HeroUIController ui = Fields.Child<HeroUIController>(parent.transform, "heroUI");
            Transform t = ui.transform;
            // Unlike HeroesTab.SetupHeroPanel, the stars sit directly under the panel, and the
            // skill list, upgrade controller and equip slots get no buttons or skill children.
            Fields.Set(ui, "_evolutionStars", new[] { Fields.Child(t, "star1"), Fields.Child(t, "star2"), Fields.Child(t, "star3") });
            Fields.Set(ui, "_heroUI", Fields.Figure(t, 10));
            Fields.Add<ListSkillUIController>(ui, "listSkillUI");
            Fields.Add<UpgradeHeroController>(ui, "upgradeHeroController");
            foreach (string slot in new[] { "_itemEquipWeapon", "_itemEquipArmor", "_itemEquipArtifact" })
            {
                Fields.Add<ItemEquipController>(ui, slot);
            }
            Fields.Child<TextMeshProUGUI>(EquipButton(ui, () => slots.EquipMainHero(ui)).transform, "label");
            return ui;
        }

        /// <summary>A hero cell prefab; pressing it picks that hero (and starts its drag onto a slot).</summary>
        private static GameObject Cell(string name)
        {
            GameObject cell = Fields.Prefab<Button>(name);
            // The click is kept as a target plus method name, "SelectHero", on the prefab itself
            // rather than as an onClick listener like the other buttons here.
            SavedClick click = cell.AddComponent<SavedClick>();
            click.target = cell.AddComponent<HeroCellTabCastleUI>();
            click.method = "SelectHero";
            return cell;
        }

        private static GameObject EquipButton(Component owner, UnityEngine.Events.UnityAction action)
        {
            // Creates the btnEquip child with its listener and returns it so each caller can add
            // its own label type.
            GameObject go = Fields.Add(owner, "btnEquip");
            go.AddComponent<Button>().onClick.AddListener(action);
            return go;
        }
    }
}
