/*
 * Archer ally with no overrides; it uses the base support-hero behavior.
 */
using UnityEngine;
using solrezo.enemy;

namespace solrezo.BaseController
{
    public class ElftArcherHero : SupportHeroInGameController
    {
    }

}
