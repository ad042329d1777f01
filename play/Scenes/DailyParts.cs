using solrezo.BaseController;
using solrezo.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Home's daily parts: the insides of GamePopupController's daily gift popup (30 day cells and
    /// the flying copy, and its Claim button) and the star-milestone box with its box sprites.
    /// </summary>
    public static class DailyParts
    {
        public static void Build(GameObject homeRoot)
        {
            DailyGiftController daily = Object.FindObjectOfType<GamePopupController>().GetComponentInChildren<DailyGiftController>(true);
            GameObject cells = Fields.Add(daily, "listItemUIObj");
            for (int day = 1; day <= 30; day++)
            {
                Fields.Child<DailyBonusItemUI>(cells.transform, "day" + day);
            }
            Fields.Hidden(daily, "bonusItemObj").AddComponent<DailyBonusItemUI>();
            Fields.Add<Button>(daily, "btnClaim").onClick.AddListener(daily.ClaimAction);

            BonusStarUI star = Fields.Child<BonusStarUI>(homeRoot.transform, "BonusStarUI");
            Fields.Set(star, "sprLootBox", new[] { Resources.Load<Sprite>("Wooden"), Resources.Load<Sprite>("Silver"), Resources.Load<Sprite>("Gold") });
        }
    }
}
