/*
 * A single treasure reward: a count, a drop rate in percent that GetItemTreasure sums
 * cumulatively, a BonusItems payload and a GameItemsType rate; CopyFromOther copies all four.
 */
using UnityEngine;
using SQLite4Unity3d;

namespace solrezo.model
{
    [SelectionBase]
    public class TreasureItemModel
    {
        public int numb { get; set; }      

        public float dropRate { get; set; }

        public void CopyFromOther(TreasureItemModel _other)
        {
            numb = _other.numb;

            dropRate = _other.dropRate;
            items.CopyDataFromOther(_other.items);
            itemRates = _other.itemRates;
        }

        public BonusItems items = new BonusItems();

        public GameItemsType itemRates;
    }
}
