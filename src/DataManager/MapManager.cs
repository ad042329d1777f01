using System.Collections.Generic;
using FullSerializer;
using solrezo.model;

namespace solrezo.DataManager
{
    /// <summary>
    /// Loads level files from Resources/Levels and keeps one LevelModel per level, so a mode chosen
    /// on it survives a scene load.
    /// </summary>
    public class MapManager
    {
        private static MapManager instance;

        private readonly Dictionary<string, LevelModel> listLevel = new Dictionary<string, LevelModel>();

        public static MapManager GetInstance()
        {
            if (instance == null)
            {
                instance = new MapManager();
            }

            return instance;
        }

        /// <summary>
        /// For example levelJsonPath "Level_1_0.json" reads Resources/Levels/Level_1_0.json.
        /// </summary>
        public LevelModel GetLevel(LevelSaveModel levelSave)
        {
            string path = levelSave.levelJsonPath;
            if (!listLevel.TryGetValue(path, out LevelModel level))
            {
                string name = path.EndsWith(".json") ? path.Substring(0, path.Length - 5) : path;
                level = FileUtils.LoadJsonFile<LevelModel>(new fsSerializer(), "Levels/" + name);
                listLevel[path] = level;
            }

            return level;
        }
    }
}
