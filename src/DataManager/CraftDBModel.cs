namespace solrezo.DataManager
{
    /// <summary>
    /// Saved row of how many copies of a recipe the player holds; id equals craftID.
    /// </summary>
    public class CraftDBModel
    {
        [PrimaryKey]
        public int id { get; set; }
        public int craftID { get; set; }
        public int craftNumb { get; set; }
    }
}
