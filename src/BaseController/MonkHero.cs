/*
 * A subclass of SupportHeroInGameController with an empty body, so it inherits every behaviour.
 */
using DG.Tweening;
using Solrezo.DK.Hero;
using solrezo.enemy;
using solrezo.VFX;
using PathologicalGames;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace solrezo.BaseController
{
    public class MonkHero : SupportHeroInGameController
    {

    }
}
