using UnityEngine;

//######################################

/// <summary>
/// Every saved value of the game, kept in PlayerPrefs.
/// </summary>
public static class SaveManager
{

    //######################################

    #region Quality

    /// <summary>
    /// A slot 0–2 of QualityManager. Slot 1, the launch level, when nothing is saved.
    /// </summary>
    public static int GetQualitySetting()
    {
        return PlayerPrefs.GetInt("QualitySetting", 1);
    }

    public static void SaveQualitySetting(int index)
    {
        PlayerPrefs.SetInt("QualitySetting", index);
    }

    #endregion

    //######################################

    #region Customization

    /// <summary>
    /// The item index saved for a vehicle's customization slot, 0 when nothing is saved.
    /// </summary>
    public static int GetCustomizationItem(string vehicleName, int slot)
    {
        return PlayerPrefs.GetInt(vehicleName + "CustItem-" + slot, 0);
    }

    public static void SaveCustomizationItem(string vehicleName, int slot, int index)
    {
        PlayerPrefs.SetInt(vehicleName + "CustItem-" + slot, index);
    }

    /// <summary>
    /// 1 means unlocked.
    /// </summary>
    public static int GetUnlockValue(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void SaveUnlockValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Adds one to the count of bought items kept for that key and slot.
    /// </summary>
    public static void SaveUnlockedItemCountForVehicle(string key, int slot)
    {
        PlayerPrefs.SetInt(key + slot, PlayerPrefs.GetInt(key + slot, 0) + 1);
    }

    #endregion

    //######################################

    #region Player

    /// <summary>
    /// The vehicle chosen in the garage, which is also the one raced.
    /// </summary>
    public static int GetSelectedVehicle()
    {
        return PlayerPrefs.GetInt("SelectedVehicle", 0);
    }

    public static void SaveSelectedVehicle(int index)
    {
        PlayerPrefs.SetInt("SelectedVehicle", index);
    }

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt("Coins", 0);
    }

    public static void SaveCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }

    #endregion
}
