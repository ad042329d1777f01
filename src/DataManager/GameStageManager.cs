using System.Collections.Generic;
using System.Linq;
using solrezo.model;

namespace solrezo.DataManager
{
    /// <summary>
    /// Keeps each stage's saved progress (modes cleared, stars, today's plays) and walks the level
    /// list.
    /// </summary>
    public class GameStageManager
    {
        private static GameStageManager instance;

        private DataService ds;
        private List<GameStageDBModel> listGameStage;

        public static GameStageManager GetInstance()
        {
            if (instance == null)
            {
                instance = new GameStageManager();
                instance.ds = PlayerManager.GetInstance().ds;
                instance.listGameStage = instance.ds._connection.Table<GameStageDBModel>().ToList();
            }

            return instance;
        }

        /// <summary>
        /// The stage's saved row; a stage never played gets a new row, saved at once. The same
        /// object is returned on every call.
        /// </summary>
        public GameStageDBModel GetGameStage(int zoneId, int levelId)
        {
            GameStageDBModel stage = listGameStage.Find(s => s.zoneID == zoneId && s.stageID == levelId);
            if (stage == null)
            {
                stage = new GameStageDBModel { zoneID = zoneId, stageID = levelId };
                ds._connection.Insert(stage);
                listGameStage.Add(stage);
            }

            return stage;
        }

        public void SaveGameStage(GameStageDBModel stage)
        {
            ds._connection.InsertOrReplace(stage);
        }

        /// <summary>
        /// The level after the given one in the level list (it crosses into the next zone), or null
        /// after the last level.
        /// </summary>
        public LevelSaveModel GetNextLevel(int levelId, int zoneId)
        {
            List<LevelSaveModel> levels = GameDataManager.GetInstance()._listLevelSave.listLevelSaveModel;
            int index = levels.FindIndex(l => l.id == levelId && l.zoneID == zoneId);
            return index >= 0 && index + 1 < levels.Count ? levels[index + 1] : null;
        }

        public int GetTotalStar()
        {
            return listGameStage.Sum(s => s.numbStar);
        }

        /// <summary>
        /// A new day: every stage's play count goes back to 0.
        /// </summary>
        public void ResetDailyPlay()
        {
            foreach (GameStageDBModel stage in listGameStage)
            {
                stage.dailyPlay = 0;
                ds._connection.Update(stage);
            }
        }

        public void ResetData()
        {
            ds._connection.DeleteAll<GameStageDBModel>();
            listGameStage.Clear();
        }
    }
}
