using UnityEngine;

//######################################

[System.Serializable]
public class VehicleDecal
{

    //######################################

    #region Variables

    public Sprite vehicleDecalSprite;
    /// <summary>
    /// The sprite shown on customization buttons is vehicleDecalSprite.
    /// </summary>
    public Sprite vehicleDecalSpriteReverse;
    public int vehicleDecalPrice;

    #endregion

    //######################################

    #region Main Methods

    public VehicleDecal(Sprite vehicleDecal, Sprite vehicleDecalSpriteReverse, int vehicleDecalPrice)
    {
        // The constructor takes sprite, reverse sprite, then price, which is not the field order.
        this.vehicleDecalSprite = vehicleDecal;
        this.vehicleDecalPrice = vehicleDecalPrice;
        this.vehicleDecalSpriteReverse = vehicleDecalSpriteReverse;
    }
    #endregion
}
