/*
 * Holds a menu name that Awake sets to the GameObject's name and that MenuName lets other code
 * read or replace.
 */
using UnityEngine;

//######################################

public class TopMenu : MonoBehaviour
{
    //######################################

    #region Variables

    private string menuName;

    #endregion

    //######################################

    #region Main Methods

    void Awake()
    {
        menuName = name;
    }

    public string MenuName
    {
        get { return menuName; }
        set { menuName = value; }
    }
    #endregion
}
