/*
 * Describes one quest reward: a count, a BonusItems payload and a GameItemsType rate;
 * CopyFromOther copies all three from another reward.
 */
namespace solrezo.model
{
    [UnityEngine.SelectionBaseAttribute]
    public class QuestBonusItem
    {
        public int numb { get; set; }

        
        public GameItemsType itemRate;

        public void CopyFromOther(QuestBonusItem _other)
        {
            numb = _other.numb;
            items.CopyDataFromOther(_other.items);
            itemRate = _other.itemRate;
        }

        public BonusItems items = new BonusItems();
    }
}
