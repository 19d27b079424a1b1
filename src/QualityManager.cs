/*
 * Maps three quality slots to the project quality levels one below, equal to and one above the
 * level active at startup. Start applies the saved slot, and SetQualitySettings clamps a chosen
 * slot to the existing levels before applying it and saving a slot. A static Instance is set in
 * Awake.
 */
using UnityEngine;

//######################################

public class QualityManager : MonoBehaviour
{

    //######################################

    #region Variables

    private int[] qualityLevelIndexes;

    private int initialQualityLevel;

    #endregion

    //######################################

    #region Singleton

    private static QualityManager instance;

    public static QualityManager Instance
    {
        get { return instance; }
    }


    void Awake()
    {
        instance = this;
    }
    #endregion

    //######################################

    #region Main Methods

    void Start()
    {

        initialQualityLevel = QualitySettings.GetQualityLevel();

        // Start must run before SetQualitySettings, and both index this array, so slots are 0 to
        // 2; with a startup level of 2 it holds 1, 2, 3.
        qualityLevelIndexes = new int[3];
        qualityLevelIndexes[1] = initialQualityLevel;
        qualityLevelIndexes[0] = qualityLevelIndexes[1] - 1;
        qualityLevelIndexes[2] = qualityLevelIndexes[1] + 1;


        if (initialQualityLevel != qualityLevelIndexes[SaveManager.GetQualitySetting()])
        {
            QualitySettings.SetQualityLevel(qualityLevelIndexes[SaveManager.GetQualitySetting()]);
        }
    }

    public void SetQualitySettings(int index)
    {

        if (qualityLevelIndexes[index] >= 0 &&
            qualityLevelIndexes[index] < QualitySettings.names.Length)
        {

            QualitySettings.SetQualityLevel(qualityLevelIndexes[index]);
            SaveManager.SaveQualitySetting(index);
        }
        else
            if (qualityLevelIndexes[index] >= QualitySettings.names.Length)
        {

            // Above the top the highest level is set, and the slot that maps to it is saved.
            QualitySettings.SetQualityLevel(
                          QualitySettings.names.Length - 1);

            // With 4 levels and startup level 3, slot 2 maps to 4, so level 3 is set and 4 - 1 - 2
            // = 1 is saved.
            SaveManager.SaveQualitySetting(
                                     QualitySettings.names.Length - 1 - qualityLevelIndexes[0]);
        }
        else
        {
            // Below level 0 the lowest level is set, and the slot that maps to it is saved.
            QualitySettings.SetQualityLevel(0);
            SaveManager.SaveQualitySetting(-qualityLevelIndexes[0]);
        }
    }

    #endregion
}
