/*
 * A support hero type that adds nothing to SupportHeroInGameController and so uses its behaviour
 * unchanged.
 */
using DG.Tweening;
using Solrezo.DK.Hero;
using solrezo.enemy;
using solrezo.VFX;
using PathologicalGames;
using UnityEngine;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;

namespace solrezo.BaseController
{
    public class GreenDragonHeroController : SupportHeroInGameController
    {
    }
}
