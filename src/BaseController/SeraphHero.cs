/*
 * Declares SeraphHero, which adds nothing to SupportHeroInGameController.
 */
using solrezo.ingame;
using solrezo.model;
using QTSuite.Core;
using UnityEngine;

namespace solrezo.BaseController
{
    public class SeraphHero : SupportHeroInGameController
    {
    }
}
