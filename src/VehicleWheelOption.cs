/*
 * Pairs a rim sprite with its price as one serializable wheel choice in a vehicle's list; the
 * constructor only copies both values.
 */
using UnityEngine;

//######################################

[System.Serializable]
public class VehicleWheelOption
{

    //######################################

    #region Variables

    public Sprite vehicleRimSprite;
    public int vehicleWheelPrice;

    #endregion

    //######################################

    #region Main Methods

    public VehicleWheelOption(Sprite vehicleRimSprite, int vehicleWheelPrice)
    {
        this.vehicleRimSprite = vehicleRimSprite;
        this.vehicleWheelPrice = vehicleWheelPrice;
    }
    #endregion
}
