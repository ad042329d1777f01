namespace solrezo.Items
{
    /// <summary>
    /// One material line of a recipe: the material id and how many it takes.
    /// </summary>
    public class CraftMaterial
    {
        public int materialId;
        public int numb;
    }
}
