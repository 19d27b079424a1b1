using UnityEngine;

//######################################

public class GameManager : MonoBehaviour
{

    //######################################

    #region Variables

    /// <summary>
    /// Off, the race starts on the first frame without the start lights.
    /// </summary>
    public bool PlayMode = true;

    #endregion

    //######################################

    #region Singleton

    private static GameManager instance;

    public static GameManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }
    #endregion
}
