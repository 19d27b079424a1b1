using System.Collections.Generic;
using UnityEngine;

//######################################

public class VehicleDecalList : MonoBehaviour
{

    //######################################

    #region Variables

    public List<VehicleDecal> decalList = new List<VehicleDecal>();

    #endregion

    //######################################

    #region Main Methods

    #endregion
}
