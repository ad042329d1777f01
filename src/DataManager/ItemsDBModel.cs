using solrezo.Items;

namespace solrezo.DataManager
{
    /// <summary>
    /// Saved row of one owned item stack, keyed by its counterID; _itemModel links the runtime copy
    /// and is not saved.
    /// </summary>
    public class ItemsDBModel
    {
        [PrimaryKey]
        public int counterID { get; set; }
        public int id { get; set; }
        public int level { get; set; }
        public int numb { get; set; }
        public int equip { get; set; }

        [Ignore]
        public ItemModel _itemModel { get; set; }
    }
}
