using System.Collections.Generic;
using System.Linq;

namespace solrezo.Items
{
    /// <summary>
    /// Root of a recipe file: the recipes of one item kind.
    /// </summary>
    public class ListCraftRecipeModel
    {
        public List<CraftModel> listCraftModel = new List<CraftModel>();

        /// <summary>
        /// Owned recipes first, then by count (most first), then by id.
        /// </summary>
        public void SortListCraftModel()
        {
            listCraftModel = listCraftModel.OrderByDescending(c => c.isHave)
                .ThenByDescending(c => c.numbCraft).ThenBy(c => c.craftId).ToList();
        }
    }
}
