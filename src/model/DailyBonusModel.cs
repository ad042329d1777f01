/*
 * Pairs a day number with the bonus items and bonus item type granted.
 */
using UnityEngine;
using solrezo;
using Debug = UnityEngine.Debug;
using SQLite4Unity3d;

namespace solrezo.model
{
	public class DailyBonusModel
	{
        public int day;
        public BonusItems bonusItem;
        public BonusItems.BonusItemType bonusItemTypes;
    }
}
