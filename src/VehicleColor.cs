/*
 * Serializable paint option pairing a color with a price; the constructor copies both arguments
 * into the public fields.
 */
using UnityEngine;

//######################################

[System.Serializable]
public class VehicleColor
{

    //######################################

    #region Variables

    public Color32 color;
    public int price;

    #endregion

    //######################################

    #region Main Methods

    public VehicleColor(Color32 color, int price)
    {
        this.color = color;
        this.price = price;
    }
    #endregion
}
