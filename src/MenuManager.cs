using System.Collections.Generic;
using UnityEngine;

//######################################

public class MenuManager : MonoBehaviour
{

    //######################################

    #region Variables

    private List<TopMenu> menus;

    #endregion

    //######################################

    #region Main Methods

    /// <summary>
    /// The menus are the children that carry a TopMenu.
    /// </summary>
    void Awake()
    {
        menus = new List<TopMenu>();
        foreach (Transform child in transform)
        {
            if (child.GetComponent<TopMenu>() != null)
            {
                menus.Add(child.GetComponent<TopMenu>());
            }
        }
    }

    void Start()
    {
        GoToVehicleMenu();
    }

    /// <summary>
    /// Shows the menu whose MenuName is menuName and hides the others.
    /// </summary>
    public void ShowMenu(string menuName)
    {
        foreach (TopMenu menu in menus)
        {
            menu.gameObject.SetActive(menu.MenuName == menuName);
        }
    }

    public void GoToVehicleMenu()
    {
        ShowMenu("VehicleMenu");
    }

    #endregion
}
