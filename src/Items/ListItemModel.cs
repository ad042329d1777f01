using System.Collections.Generic;

namespace solrezo.Items
{
    /// <summary>
    /// Root of an item catalogue file, and the player's owned items of one kind.
    /// </summary>
    public class ListItemModel
    {
        public List<ItemModel> listItemModel = new List<ItemModel>();
    }
}
