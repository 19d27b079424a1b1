using UnityEngine;

//######################################

public class CarMain : MonoBehaviour
{

    //######################################

    #region Variables

    /// <summary>
    /// In the order of the garage's vehicles, each under the same name so its saved look loads.
    /// </summary>
    public GameObject[] cars;

    #endregion

    //######################################

    #region Main Methods

    /// <summary>
    /// Only the car chosen in the garage is shown.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(i == SaveManager.GetSelectedVehicle());
        }
    }

    public GameObject getSelectedCar()
    {
        return cars[SaveManager.GetSelectedVehicle()];
    }

    #endregion
}
