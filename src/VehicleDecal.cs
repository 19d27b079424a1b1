/*
 * Serializable decal option holding a sprite, a second sprite named as its reverse, and a price;
 * the constructor copies the three arguments unchanged into the public fields.
 */
using UnityEngine;

//######################################

[System.Serializable]
public class VehicleDecal
{

    //######################################

    #region Variables

    public Sprite vehicleDecalSprite;
    public Sprite vehicleDecalSpriteReverse;
    public int vehicleDecalPrice;

    #endregion

    //######################################

    #region Main Methods

    public VehicleDecal(Sprite vehicleDecalSprite, Sprite vehicleDecalSpriteReverse, int vehicleDecalPrice)
    {
        this.vehicleDecalSprite = vehicleDecalSprite;
        this.vehicleDecalPrice = vehicleDecalPrice;
        this.vehicleDecalSpriteReverse = vehicleDecalSpriteReverse;
    }
    #endregion
}
