using System.Collections.Generic;
using UnityEngine;

//######################################

public class VehicleListManager : MonoBehaviour
{

    //######################################

    #region Variables

    public List<GameObject> vehicles;
    private int currentVehicleIndex;

    #endregion

    //######################################

    #region Main Methods

    /// <summary>
    /// The vehicle chosen last is shown again.
    /// </summary>
    void Awake()
    {
        currentVehicleIndex = SaveManager.GetSelectedVehicle();
        VehicleArrangements();
    }

    /// <summary>
    /// The garage's arrow buttons call this with 1 for the next vehicle and -1 for the previous
    /// one. The choice is kept for the race.
    /// </summary>
    public void ChangeVehicle(int direction)
    {
        currentVehicleIndex = (currentVehicleIndex + direction + vehicles.Count) % vehicles.Count;
        SaveManager.SaveSelectedVehicle(currentVehicleIndex);
        VehicleArrangements();
    }

    /// <summary>
    /// Only the current vehicle is shown.
    /// </summary>
    public void VehicleArrangements()
    {
        for (int i = 0; i < vehicles.Count; i++)
        {
            vehicles[i].SetActive(i == currentVehicleIndex);
        }
    }

    /// <summary>
    /// A vehicle with a price is locked until its unlock is saved.
    /// </summary>
    public bool isVehicleLocked()
    {
        return VehicleCur.GetComponent<VehicleFeature>().vehiclePrice > 0 &&
               SaveManager.GetUnlockValue(VehicleCur.name + "Unlocked") != 1;
    }

    public void UnlockVehicle()
    {
        SaveManager.SaveUnlockValue(VehicleCur.name + "Unlocked", 1);
    }

    public int getCurrentVehicleIndex()
    {
        return currentVehicleIndex;
    }

    public GameObject VehicleCur
    {
        get { return vehicles[currentVehicleIndex]; }
    }

    #endregion
}
