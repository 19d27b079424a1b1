// The race scene as the engine would load it, and the physics' trigger messages that the race's
// commands stand for.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Race : Scene
{
    public readonly Timer timer;
    public readonly CarMain main;
    public readonly GameObject trafficLight;
    /// <summary>
    /// The colliders the body is currently inside. Each one gets OnTriggerStay every frame from
    /// when "enter" adds it until "exit" removes it.
    /// </summary>
    private readonly List<Collider> touching = new List<Collider>();

    /// <summary>
    /// PlayMode is set before Load, so GameManager's Awake already sees it.
    /// </summary>
    public Race(bool playMode)
    {
        VehicleDecalList hood = Decals("Hood", 0, 800, 1200, 2000), door = Decals("Door", 0, 700, 1100, 1800);
        main = Make("MAIN", null).AddComponent<CarMain>();
        main.cars = new[] { Car("Vehicle0", hood, door), Car("Vehicle1", hood, door) };
        trafficLight = Make("TrafficLight", null);
        // Each of the five lights has Housing first, then Red and Green, both off; Screen relies
        // on Housing being the first child.
        for (int i = 1; i <= 5; i++)
        {
            GameObject light = Make("Light" + i, trafficLight);
            Make("Housing", light);
            Make("Red", light).SetActive(false);
            Make("Green", light).SetActive(false);
        }
        GameObject ui = Make("RaceUI", null);
        GameObject panel = Make("TimerPanel", Make("IndicatorGroup", Make("InGameCanvas", ui, typeof(RectTransform)), typeof(RectTransform)), typeof(RectTransform));
        Make("TimerText", panel, typeof(RectTransform), typeof(Text));
        timer = ui.AddComponent<Timer>();
        GameObject gameManager = Make("GameManager", null);
        gameManager.AddComponent<GameManager>().PlayMode = playMode;

        // MAIN is woken first and the two cars last, as roots of their own.
        PlayerLoop.Load(new[] { main.gameObject, Audio(), gameManager, trafficLight, ui, hood.gameObject, door.gameObject }.Concat(main.cars).ToArray());
    }

    private static GameObject Car(string name, VehicleDecalList hood, VehicleDecalList door)
    {
        GameObject car = Vehicle(name, 0, hood, door).gameObject;
        // The drift value is set before Load, so the script has it from Awake on.
        car.AddComponent<CarControl>().SidewaysWheelFriction.driftValue = 300;
        car.AddComponent<CarVisuals>();
        // The Body property finds this child by its name, BodyTrigger.
        GameObject trigger = Make("BodyTrigger", car, typeof(Collider));
        trigger.tag = "BodyTrigger";
        trigger.AddComponent<VehicleColCheck>();
        return car;
    }

    /// <summary>
    /// It looks up the selected car on every use, so after the selection changes, trigger messages
    /// go to the new car's body.
    /// </summary>
    public GameObject Body => main.getSelectedCar().transform.Find("BodyTrigger").gameObject;

    /// <summary>The physics goes first: whatever the body touches sends OnTriggerStay each frame.</summary>
    public override void Frame()
    {
        foreach (Collider collider in touching.ToList()) Body.SendMessage("OnTriggerStay", collider);
        base.Frame();
    }

    protected override void Do(string[] words)
    {
        switch (words[0])
        {
            case "enter":
                // The obstacle is never added to the scene roots, so nothing wakes or updates it;
                // it only carries the tag from the command, for example "enter Wall".
                Collider entered = Make("Obstacle", null).AddComponent<Collider>();
                entered.tag = words[1];
                touching.Add(entered);
                Body.SendMessage("OnTriggerEnter", entered);
                break;
            case "exit":
                // It takes the first match, so with two obstacles of the same tag, "exit" removes
                // the one that entered earlier.
                Collider left = touching.FirstOrDefault(c => c.tag == words[1]) ?? throw new InvalidOperationException("nothing tagged " + words[1] + " is touching");
                touching.Remove(left);
                Body.SendMessage("OnTriggerExit", left);
                break;
            // For example, "time 12.5" is parsed as 12.5 in any locale.
            case "time": timer.SetCurrentTime(Number(words)); break;
            case "finish": timer.SetIsGameFinished(true); break;
            default: throw new FormatException("unknown command");
        }
    }

    public override string Screen()
    {
        GameObject car = main.getSelectedCar();
        // For each light it skips Housing and keeps the lit lamps, giving for example "Light1/Red
        // Light2/Red".
        IEnumerable<string> lit = trafficLight.transform.Cast<Transform>().SelectMany(l => l.Cast<Transform>().Skip(1))
                                               .Where(lamp => lamp.gameObject.activeSelf).Select(lamp => lamp.parent.name + "/" + lamp.name);
        // For example "timer: X (racing)", or "(racing, finished)" once finished; when the race
        // has not started there is no bracket.
        return "timer: " + timer.GetTimer() + (timer.GetIsGameStarted() ? " (racing" + (timer.GetIsGameFinished() ? ", finished)" : ")") : "") + "\n" +
               "lights: " + (trafficLight.activeSelf ? string.Join(" ", lit.DefaultIfEmpty("none")) : "hidden") + "\n" +
               "car: control " + (car.GetComponent<CarControl>().enabled ? "on" : "off") + ", visuals " + (car.GetComponent<CarVisuals>().enabled ? "on" : "off") +
               ", drift " + car.GetComponent<CarControl>().SidewaysWheelFriction.driftValue + ", collision " + Body.GetComponent<VehicleColCheck>().GetCollisionCheck() + "\n" +
               Look(car.GetComponent<VehicleFeature>());
    }
}
