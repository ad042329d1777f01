using System.Reflection;
using solrezo.BaseController;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// TutorialScene: the battle scene with the isTutorial flags ticked on GamePlayController and
    /// CastleIngameController. Its win popup has no level to replay or follow, so only Home stays.
    /// </summary>
    public static class TutorialScene
    {
        public static void Build()
        {
            GamePlayScene.Build();
            Object.FindObjectOfType<GamePlayController>().isTutorial = true;
            CastleIngameController castle = Object.FindObjectOfType<CastleIngameController>();
            typeof(CastleIngameController).GetField("isTutorial", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(castle, true);
            GameHost.Find("popupWin/buttonObj/btnReplay", false).SetActive(false);
            GameHost.Find("popupWin/buttonObj/btnNextStage", false).SetActive(false);
        }
    }
}
