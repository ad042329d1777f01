/*
 * A SupportHeroInGameController subclass that declares no members of its own.
 */
using DG.Tweening;
using solrezo.enemy;
using UnityEngine;

namespace solrezo.BaseController
{
    public class IceMageHero : SupportHeroInGameController
    {

      
    }
}
