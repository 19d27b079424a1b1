using UnityEngine;

//######################################

/// <summary>
/// The car's controller. Timer switches it off until the race starts.
/// </summary>
public class CarControl : MonoBehaviour
{

    //######################################

    #region Variables

    [System.Serializable]
    public class WheelFriction
    {
        public float driftValue;
    }

    /// <summary>
    /// VehicleColCheck raises driftValue while the body touches something.
    /// </summary>
    public WheelFriction SidewaysWheelFriction = new WheelFriction();

    #endregion
}
