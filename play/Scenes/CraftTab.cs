using idv.COLORY.UIController;
using solrezo.BaseController;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>CraftTab of HomeScene: its objects and scripts, and what a saved scene would set.</summary>
    public static class CraftTab
    {
        public static void Build(GameObject parent)
        {
            CraftTabController craft = parent.AddComponent<CraftTabController>();
            // The recipe button shows the current tab's recipes; the tab buttons' events call
            // SelectTabWeapon/Armor/Artifact/Material.
            Fields.Add<Button>(craft, "btnRecipe").onClick.AddListener(craft.ReloadListRecipe);
            Fields.Set(craft, "recipeItemPrefab", Fields.Prefab<ItemRecipeUI>("recipeItem"));
            Fields.Hidden(craft, "tutorialCraft");
        }
    }
}
