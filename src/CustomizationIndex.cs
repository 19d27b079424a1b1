using UnityEngine;

//######################################

/// <summary>
/// Sits on a customization button and tells which item of the list it stands for.
/// </summary>
public class CustomizationIndex : MonoBehaviour
{

    //######################################

    #region Variables

    public int index;

    #endregion
}
