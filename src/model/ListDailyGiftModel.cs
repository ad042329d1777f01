/*
 * Holds the daily bonus entries in a list that starts empty.
 */
using UnityEngine;
using solrezo;
using System.Collections.Generic;

namespace solrezo.model
{
	public class ListDailyGiftModel
	{
        public List<DailyBonusModel> listDailyBonusModel = new List<DailyBonusModel>();
    }
}
