using System.Collections.Generic;
using UnityEngine;

//######################################

/// <summary>
/// Sits on each vehicle: its price, its customization lists and the parts that show them.
/// </summary>
public class VehicleFeature : MonoBehaviour
{

    //######################################

    #region Variables

    public int vehiclePrice;
    public List<VehicleColor> VehicleColorList = new List<VehicleColor>();
    public List<VehicleColor> RimColorList = new List<VehicleColor>();
    public List<VehicleColor> CaliperColorList = new List<VehicleColor>();
    public List<VehicleWheelOption> VehicleWheelOptionList = new List<VehicleWheelOption>();
    public VehicleDecalList hoodDecalList;
    public VehicleDecalList doorDecalList;

    [Header("Parts")]

    public Renderer bodyRenderer;
    public SpriteRenderer hoodDecalRenderer;
    /// <summary>
    /// The left door shows vehicleDecalSprite and the right door vehicleDecalSpriteReverse.
    /// </summary>
    public SpriteRenderer leftDoorDecalRenderer;
    public SpriteRenderer rightDoorDecalRenderer;
    /// <summary>
    /// Each wheel holds one rim child per wheel option, in the list's order.
    /// </summary>
    public Transform[] wheels;
    public Renderer[] caliperRenderers;

    #endregion

    //######################################

    #region Main Methods

    /// <summary>
    /// The saved look is put on, in the garage as in the race.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < 6; i++)
        {
            LoadPreviousCustomizationItem(i, -1);
        }
    }

    public List<VehicleDecal> VehicleHoodDecalList
    {
        get { return hoodDecalList.decalList; }
    }

    public List<VehicleDecal> VehicleDoorDecalList
    {
        get { return doorDecalList.decalList; }
    }

    public VehicleWheelOption GetVehicleWheelList(int index)
    {
        return VehicleWheelOptionList[index];
    }

    /// <summary>
    /// slot is a customization state as an int. An index of -1 puts on the saved item.
    /// </summary>
    public void LoadPreviousCustomizationItem(int slot, int index)
    {
        if (index == -1)
        {
            index = SaveManager.GetCustomizationItem(name, slot);
        }
        switch (slot)
        {
            case 0:
                bodyRenderer.material.color = VehicleColorList[index].color;
                break;
            case 1:
                hoodDecalRenderer.sprite = VehicleHoodDecalList[index].vehicleDecalSprite;
                break;
            case 2:
                leftDoorDecalRenderer.sprite = VehicleDoorDecalList[index].vehicleDecalSprite;
                rightDoorDecalRenderer.sprite = VehicleDoorDecalList[index].vehicleDecalSpriteReverse;
                break;
            case 3:
                foreach (Transform wheel in wheels)
                {
                    for (int i = 0; i < wheel.childCount; i++)
                    {
                        wheel.GetChild(i).gameObject.SetActive(i == index);
                    }
                }
                break;
            case 4:
                foreach (Transform wheel in wheels)
                {
                    foreach (Transform rim in wheel)
                    {
                        rim.GetComponent<Renderer>().material.color = RimColorList[index].color;
                    }
                }
                break;
            case 5:
                foreach (Renderer caliper in caliperRenderers)
                {
                    caliper.material.color = CaliperColorList[index].color;
                }
                break;
        }
    }

    #endregion
}
