using solrezo.BaseController;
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

            GameObject win = Fields.Hidden(control, "popupWin");
            win.AddComponent<PopupController>();
            PopupWinController winControl = win.AddComponent<PopupWinController>();
            GameObject[] stars = new GameObject[3];
            GameObject[] sparks = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Fields.Child(win.transform, "star" + (i + 1));
                stars[i].AddComponent<Animator>();
                sparks[i] = Fields.Child(stars[i].transform, "starParticle");
                sparks[i].SetActive(false);
            }
            Fields.Set(winControl, "listStar", stars);
            Fields.Set(winControl, "listStarParticle", sparks);
            Transform reward = Fields.Add(winControl, "rewardObj").transform;
            Fields.Set(winControl, "itemCoins", Fields.Reward(reward, "itemCoins"));
            Fields.Set(winControl, "itemGems", Fields.Reward(reward, "itemGems"));
            Fields.Set(winControl, "listBonusRecipeUI", new[] { Fields.Reward(reward, "recipe1"), Fields.Reward(reward, "recipe2") });
            Fields.Set(winControl, "listMaterialsItemUI", new[] { Fields.Reward(reward, "material1"), Fields.Reward(reward, "material2"), Fields.Reward(reward, "material3") });
            Transform footer = Fields.Add(winControl, "buttonObj").transform;
            Fields.Button(footer, "btnReplay", winControl.ReplayAction);
            Fields.Button(footer, "btnNextStage", winControl.NextStageAction);
            Fields.Button(footer, "btnHome", winControl.HomeAction);
            GameObject newMode = Fields.Button(win.transform, "btnUnlockMode", winControl.PlayNewMode).gameObject;
            Fields.Set(winControl, "btnUnlockMode", newMode);
            Fields.Set(winControl, "lblUnlockMode", Fields.Child<TextMeshProUGUI>(newMode.transform, "lblUnlockMode"));
            Fields.Set(winControl, "btnX2Coins", Fields.Button(win.transform, "btnX2Coins", winControl.X2GoldAction).gameObject);
            HeroSupportDetailUI ally = Fields.Child<HeroSupportDetailUI>(popups.transform.Find("popupUnlockSupport"), "heroUnlock");
            Fields.Set(winControl, "_heroUnlock", ally);
            Fields.Set(ally, "_heroUI", Fields.Figure(ally.transform, 9));
            Fields.Child<Text>(Fields.Add(ally, "btnEquip").transform, "label");

            GameObject lose = Fields.Hidden(control, "popupLose");
            lose.AddComponent<PopupController>();
            PopupLoseController loseControl = lose.AddComponent<PopupLoseController>();
            Fields.Set(loseControl, "itemCoins", Fields.Reward(lose.transform, "itemCoins"));
            Fields.Set(loseControl, "itemGems", Fields.Reward(lose.transform, "itemGems"));
            Fields.Set(loseControl, "btnX2Coins", Fields.Button(lose.transform, "btnX2Coins", loseControl.X2GoldAction).gameObject);
            Fields.Button(lose.transform, "btnReplay", loseControl.ReplayAction);
            Fields.Button(lose.transform, "btnHome", loseControl.HomeAction);
        }
    }
}
