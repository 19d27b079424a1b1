/*
 * Runs a Race through timed commands and checks its screen dump, sounds, lap timer and car. With
 * play mode on, the car waits frozen behind a five-light countdown. With it off, the race starts
 * at once. The contact tests read the car's drift value and collision flag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    private static void Shows(Race r, string text) => Assert.Contains(text, r.Screen());

    /// <summary>
    /// Splitting on n matches gives n + 1 pieces, so one is subtracted.
    /// </summary>
    private static int Beeps(Race r, string command) => Play.Heard(() => r.Command(command)).Split("sound: raceBeep").Length - 1;

    [Fact]
    public void TheStartLightsCountDownThenFreeTheCar()
    {
        Race r = Play.Race(true);
        Shows(r, "car: control off, visuals off");
        Assert.Equal(1, Beeps(r, "wait 1"));
        Shows(r, "lights: Light5/Red\n");
        // One beep a second, five in all, ends with every light red.
        Assert.Equal(4, Beeps(r, "wait 4"));
        Shows(r, "lights: Light1/Red Light2/Red Light3/Red Light4/Red Light5/Red\n");
        Assert.Contains("sound: raceGo", Play.Heard(() => r.Command("wait 1")));
        Shows(r, "Light1/Green Light2/Red Light2/Green Light3/Red Light3/Green Light4/Red Light4/Green Light5/Red Light5/Green");
        // At go the timer starts, and a second later the lights are hidden with parts 1 and 2 of
        // every light switched off.
        Assert.True(r.timer.GetIsGameStarted());
        r.Command("wait 1");
        Shows(r, "lights: hidden");
        Shows(r, "car: control on, visuals on");
        Assert.All(r.trafficLight.transform.Cast<Transform>(), l => Assert.False(l.GetChild(1).gameObject.activeSelf || l.GetChild(2).gameObject.activeSelf));
    }

    [Fact]
    public void WithPlayModeOffTheChosenCarRacesFromTheFirstFrame()
    {
        PlayerPrefs.DeleteAll();
        SaveManager.SaveSelectedVehicle(1);
        SaveManager.SaveCustomizationItem("Vehicle1", 0, 2);
        Race r = new Race(false);
        // The first frame plays no sound and uses the saved vehicle 1 with its red paint, leaving
        // car 0 inactive.
        Assert.DoesNotContain("sound", Play.Heard(r.Frame));
        Assert.True(r.timer.GetIsGameStarted());
        Shows(r, "car: control on, visuals on");
        Shows(r, "Vehicle1: paint #FF0000");
        Assert.False(r.main.cars[0].activeSelf);
    }

    [Fact]
    public void TheLapTimerCountsStopsOnceFinishedAndTakesANewTime()
    {
        Race r = Play.Race(false);
        r.Command("time 75.5");
        Assert.Equal("01:15:515", r.timer.GetTimer());
        r.Command("finish");
        float finished = r.timer.GetCurrentTime();
        r.Command("wait 1");
        // After finish the time stops advancing, yet a new time can still be set.
        Assert.True(r.timer.GetIsGameFinished());
        Assert.Equal(finished, r.timer.GetCurrentTime());
        r.Command("time 10");
        Assert.Equal("00:10:000", r.timer.GetTimer());
    }

    [Fact]
    public void ABodyContactIsFlaggedRaisesDriftAndEasesBackAfterTheExit()
    {
        Race r = Play.Race(false);
        r.Command("enter Wall");
        Shows(r, "drift 800, collision True");
        r.Command("exit Wall");
        Shows(r, "collision False");
        // Drift eases back after the exit and only reaches 300 within two seconds.
        Assert.DoesNotContain("drift 300,", r.Screen());
        r.Command("wait 2");
        Shows(r, "drift 300, collision False");
        r.Command("enter Wall");
        r.Command("exit Wall");
        r.Command("wait 0.5");
        // A new contact during the ease-back raises drift to 800 again.
        r.Command("enter Wall");
        r.Command("wait 0.5");
        Shows(r, "drift 800, collision True");
    }

    [Fact]
    public void ACheckPointChangesNothing()
    {
        Race r = Play.Race(false);
        r.Command("enter CheckPoint");
        Shows(r, "drift 300, collision False");
        r.Command("exit CheckPoint");
        Shows(r, "drift 300, collision False");
    }

    [Fact]
    public void AContactOnAnotherTriggerIsFlaggedButLeavesDrift()
    {
        Race r = Play.Race(false);
        // Retagging the body keeps the collision flag but leaves drift at 300.
        r.Body.tag = "Untagged";
        r.Command("enter Wall");
        Shows(r, "drift 300, collision True");
    }
}
