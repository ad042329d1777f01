/*
 * Describes special offers: each SpecialOfferModel has an id, a BonusItems payload and a
 * GameItemsType rate, and ListSpecialOfferModel groups offers with a reset time and an item count.
 * CopyFormOther copies the id and rate and passes items to BonusItems.CopyDataFromOther.
 */
using UnityEngine;
using solrezo;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace solrezo.model
{
	[SelectionBase]
	public class SpecialOfferModel
	{       
        public int id { get; set; }

        public void CopyFormOther(SpecialOfferModel _other)
        {
            this.id = _other.id;          
            this.itemRates = _other.itemRates;
            this.items.CopyDataFromOther(_other.items);
        }

        public BonusItems items = new BonusItems();

        public GameItemsType itemRates;

    }

    public class ListSpecialOfferModel
    {

        public int timeReset;
        public int numbItem;
        public List<SpecialOfferModel> listSpecialModel = new List<SpecialOfferModel>();
    }
}
