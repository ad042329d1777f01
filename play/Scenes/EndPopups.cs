using System;
using System.Linq;
using System.Reflection;
using solrezo.BaseController;
using solrezo.Character;
using solrezo.Items;
using Solrezo.DK.Hero;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>GamePlayScene's win and lose popups, under the GamePopupInGameController object.</summary>
    public static class EndPopups
    {
        public static void Build(GameObject popups)
        {
            GamePopupInGameController control = popups.GetComponent<GamePopupInGameController>();

            GameObject win = Popup(popups, "popupWin");
            PopupWinController winControl = win.AddComponent<PopupWinController>();
            Set(control, "popupWin", win);
            GameObject[] stars = new GameObject[3];
            GameObject[] sparks = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Child(win, "star" + (i + 1));
                stars[i].AddComponent<Animator>();
                sparks[i] = Child(stars[i], "starParticle");
                sparks[i].SetActive(false);
            }
            Set(winControl, "listStar", stars);
            Set(winControl, "listStarParticle", sparks);
            GameObject reward = Child(win, "rewardObj");
            Set(winControl, "rewardObj", reward);
            Set(winControl, "itemCoins", Cell(reward, "itemCoins"));
            Set(winControl, "itemGems", Cell(reward, "itemGems"));
            Set(winControl, "listBonusRecipeUI", new[] { Cell(reward, "recipe1"), Cell(reward, "recipe2") });
            Set(winControl, "listMaterialsItemUI", new[] { Cell(reward, "material1"), Cell(reward, "material2"), Cell(reward, "material3") });
            GameObject footer = Child(win, "buttonObj");
            Set(winControl, "buttonObj", footer);
            Button(footer, "btnReplay", winControl.ReplayAction);
            Button(footer, "btnNextStage", winControl.NextStageAction);
            Button(footer, "btnHome", winControl.HomeAction);
            GameObject newMode = Button(win, "btnUnlockMode", winControl.PlayNewMode).gameObject;
            Set(winControl, "btnUnlockMode", newMode);
            Set(winControl, "lblUnlockMode", Child(newMode, "lblUnlockMode").AddComponent<TextMeshProUGUI>());
            Set(winControl, "btnX2Coins", Button(win, "btnX2Coins", winControl.X2GoldAction).gameObject);
            GameObject unlock = popups.transform.Find("popupUnlockSupport").gameObject;
            HeroSupportDetailUI ally = Child(unlock, "heroUnlock").AddComponent<HeroSupportDetailUI>();
            Set(winControl, "_heroUnlock", ally);
            HeroOutGameUI figure = Child(ally.gameObject, "heroFigure").AddComponent<HeroOutGameUI>();
            Set(ally, "_heroUI", figure);
            Set(figure, "_skeletonGraphic", figure.gameObject.AddComponent<SkeletonGraphic>());
            figure.GetComponent<SkeletonGraphic>().skeletonDataAsset = new SkeletonDataAsset();
            HeroWeaponManager weapon = figure.gameObject.AddComponent<HeroWeaponManager>();
            Set(weapon, "_defaultWeapon", new Sprite { name = "defaultWeapon" });
            Set(figure, "_weaponManager", weapon);
            GameObject equip = Child(ally.gameObject, "btnEquip");
            Child(equip, "label").AddComponent<Text>();
            Set(ally, "btnEquip", equip);
            Set(figure, "listHeroDataAsset", Enumerable.Range(0, 9).Select(i => new SkeletonDataAsset()).ToList());

            GameObject lose = Popup(popups, "popupLose");
            PopupLoseController loseControl = lose.AddComponent<PopupLoseController>();
            Set(control, "popupLose", lose);
            Set(loseControl, "itemCoins", Cell(lose, "itemCoins"));
            Set(loseControl, "itemGems", Cell(lose, "itemGems"));
            Set(loseControl, "btnX2Coins", Button(lose, "btnX2Coins", loseControl.X2GoldAction).gameObject);
            Button(lose, "btnReplay", loseControl.ReplayAction);
            Button(lose, "btnHome", loseControl.HomeAction);
        }

        private static GameObject Popup(GameObject parent, string name)
        {
            GameObject popup = Child(parent, name);
            popup.AddComponent<PopupController>();
            popup.SetActive(false);
            return popup;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        private static ItemEndGameRewardUI Cell(GameObject parent, string name)
        {
            return Child(parent, name).AddComponent<ItemEndGameRewardUI>();
        }

        private static Button Button(GameObject parent, string name, Action click)
        {
            Button button = Child(parent, name).AddComponent<Button>();
            button.onClick.AddListener(() => click());
            return button;
        }

        /// <summary>Sets a script's serialized field, as a saved scene does.</summary>
        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
