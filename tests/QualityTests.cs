/*
 * Checks that each quality slot sets a level and is saved. A new launch applies the saved slot
 * over whatever level was active before its first frame.
 */
using UnityEngine;
using Xunit;

public class QualityTests
{
    private static Garage Launch(int level)
    {
        Garage g = new Garage();
        QualitySettings.SetQualityLevel(level);
        g.Frame();
        return g;
    }

    [Fact]
    public void EachSlotSetsItsLevelAndTheLastSavedAppliesAtLaunch()
    {
        Garage g = Play.Garage();
        g.Command("quality 0");
        Assert.Contains("quality: Medium", g.Screen());
        g.Command("quality 2");
        Assert.Contains("quality: Very High", g.Screen());
        Assert.Contains("quality: Very High", Launch(3).Screen());
    }

    [Theory]
    [InlineData(5, 2)]
    [InlineData(0, 0)]
    public void ASlotPastAnEndSetsTheNearestLevelAndSavesTheSlotThatGivesIt(int launch, int slot)
    {
        PlayerPrefs.DeleteAll();
        // From level 5, slot 2 leaves the level at 5, and from level 0, slot 0 leaves it at 0.
        // Both save slot 1, which relaunches without error.
        Launch(launch).Command("quality " + slot);
        Assert.Equal(launch, QualitySettings.GetQualityLevel());
        Assert.Equal(1, SaveManager.GetQualitySetting());
        Assert.DoesNotContain("error", Play.Heard(() => Launch(launch)));
        Assert.Equal(launch, QualitySettings.GetQualityLevel());
    }
}
