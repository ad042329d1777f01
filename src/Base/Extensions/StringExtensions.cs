namespace Solrezo.Base.Extensions
{
    /// <summary>
    /// String helpers for asset paths stored in the game data.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Turns a stored asset path into a Resources.Load path: the part up to "Resources/" and
        /// the file extension are removed, e.g. "Assets/Resources/Items/Sword.png" gives
        /// "Items/Sword".
        /// </summary>
        public static string RemoveRedundantResourceLink(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            const string resources = "Resources/";
            int start = path.IndexOf(resources);
            if (start >= 0)
            {
                path = path.Substring(start + resources.Length);
            }
            int dot = path.LastIndexOf('.');
            if (dot > path.LastIndexOf('/'))
            {
                path = path.Substring(0, dot);
            }
            return path;
        }
    }
}
