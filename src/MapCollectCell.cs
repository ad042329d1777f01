/*
 * Fills one row of an item-source list with the level's zone and map ids, its stamina cost, and
 * the drop rate followed by a percent sign.
 */
using solrezo.model;
using UnityEngine;
using UnityEngine.UI;

public class MapCollectCell : MonoBehaviour
{

    [SerializeField]
    Text lblMapName;
    [SerializeField]
    Text lblStamina;
    [SerializeField]
    Text lblRate;

    public void SetLevelData(LevelModel levelData, solrezo.model.BonusMaterial _material)
    {
        // Example: zone 2, id 7 gives "Zone: 2 Map: 7".
        this.lblMapName.text = "Zone: " + levelData.zoneId + " Map: " + levelData.id;
        this.lblStamina.text = levelData.stamina.ToString();
        this.lblRate.text = _material.materialRate + "%";
    }
}
