/*
 * Test helpers that wipe PlayerPrefs, build a Garage or Race scene and run its first frame, or
 * capture what an action prints to the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes on fresh saves and hears what they print.</summary>
static class Play
{
    public static Garage Garage(int selectedVehicle = 0)
    {
        PlayerPrefs.DeleteAll();
        // Saved after the wipe and before the garage is built, so the choice is already stored
        // when its first frame runs.
        SaveManager.SaveSelectedVehicle(selectedVehicle);
        Garage garage = new Garage();
        garage.Frame();
        return garage;
    }

    public static Garage Customize(int selectedVehicle = 0)
    {
        Garage garage = Garage(selectedVehicle);
        garage.Command("menu CustomizationMenu");
        return garage;
    }

    public static Race Race(bool playMode)
    {
        PlayerPrefs.DeleteAll();
        Race race = new Race(playMode);
        race.Frame();
        return race;
    }

    public static string Heard(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter heard = new StringWriter();
        Console.SetOut(heard);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally so that, even when the action throws, later output still goes to
            // the real console.
            Console.SetOut(console);
        }
        return heard.ToString();
    }
}
