// The engine's part of a scene: building it in code as the engine loads one, with serialized fields
// set before Awake, sprites and clips as blank named placeholders, and frames run on command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class Scene
{
    /// <summary>
    /// Colors pairs the i-th price with palette[i]: white, black, red, blue, then yellow. A list of
    /// more than five prices would index past the end of this array.
    /// </summary>
    private static readonly Color32[] palette =
    {
        new Color32(255, 255, 255, 255), new Color32(0, 0, 0, 255), new Color32(255, 0, 0, 255),
        new Color32(0, 0, 255, 255), new Color32(255, 255, 0, 255)
    };

    /// <summary>Does one line's command, then runs a frame; wait runs frames for that long.</summary>
    public void Command(string line)
    {
        // A blank line leaves no words, so words[0] throws.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait")
        {
            // The frame count is the rounded number of seconds over 1/64. For example, "wait 0.5"
            // runs 32 frames and "wait 0.01" runs round(0.64) = 1.
            for (int i = 0; i < Math.Round(Number(words) / PlayerLoop.FrameTime); i++) Frame();
            return;
        }
        Do(words);
        // Every other command gets exactly one frame, so the Start, Update and coroutine steps it
        // triggers have run before the next command.
        Frame();
    }

    protected abstract void Do(string[] words);

    public abstract string Screen();

    public virtual void Frame() => PlayerLoop.Frame();

    /// <summary>
    /// The invariant culture makes "1.5" parse the same on any machine.
    /// </summary>
    protected static float Number(string[] words) => float.Parse(words[1], CultureInfo.InvariantCulture);

    /// <summary>
    /// The listed components are created with the object. It is not a scene root, so it is only
    /// woken once Load receives it or it sits under a root.
    /// </summary>
    protected static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        GameObject made = new GameObject(name, types);
        if (parent != null) made.transform.SetParent(parent.transform, false);
        return made;
    }

    /// <summary>
    /// For example, "MenuCanvas/MainMenuCanvasGroup/VehicleMenu/Title".
    /// </summary>
    protected static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    /// <summary>
    /// Each channel is truncated to a byte and alpha is dropped; for example, red (1, 0, 0) gives
    /// "#FF0000".
    /// </summary>
    protected static string Hex(Color c) => $"#{(int)(c.r * 255):X2}{(int)(c.g * 255):X2}{(int)(c.b * 255):X2}";

    /// <summary>
    /// The sprites are blank, so only their names tell them apart, and that is what Look prints.
    /// </summary>
    private static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>Each clip is named after the AudioManager field that holds it.</summary>
    protected static GameObject Audio()
    {
        GameObject made = Make("AudioManager", null, typeof(AudioSource));
        AudioManager audio = made.AddComponent<AudioManager>();
        // Reflection fills every public AudioClip field, so a new clip field gets a named clip
        // with no change here. This runs before Load, which is before Awake.
        foreach (FieldInfo field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(audio, new AudioClip { name = field.Name });
        return made;
    }

    protected static VehicleDecalList Decals(string name, params int[] prices)
    {
        VehicleDecalList list = Make(name + "Decals", null).AddComponent<VehicleDecalList>();
        // Decal i gets the sprites name+i and name+i+"Reverse" and the i-th price; for example,
        // Hood2 and Hood2Reverse cost 1200.
        list.decalList = prices.Select((price, i) => new VehicleDecal(Art(name + i), Art(name + i + "Reverse"), price)).ToList();
        return list;
    }

    private static List<VehicleColor> Colors(params int[] prices) => prices.Select((price, i) => new VehicleColor(palette[i], price)).ToList();

    /// <summary>A vehicle with its lists and its parts: body, hood and door decals, four wheels of three rims, calipers.</summary>
    protected static VehicleFeature Vehicle(string name, int price, VehicleDecalList hood, VehicleDecalList door)
    {
        GameObject vehicle = Make(name, null);
        VehicleFeature feature = vehicle.AddComponent<VehicleFeature>();
        feature.vehiclePrice = price;
        // The body colours cost white 0, black 500, red 1000, blue 1500 and yellow 2500.
        feature.VehicleColorList = Colors(0, 500, 1000, 1500, 2500);
        feature.RimColorList = Colors(0, 300, 300, 300, 300);
        feature.CaliperColorList = Colors(0, 0, 250, 250, 250);
        // There are three rim options, Rim0 to Rim2, priced 0, 1500 and 3000.
        feature.VehicleWheelOptionList = new[] { 0, 1500, 3000 }.Select((p, i) => new VehicleWheelOption(Art("Rim" + i), p)).ToList();
        feature.hoodDecalList = hood;
        feature.doorDecalList = door;
        feature.bodyRenderer = Make("Body", vehicle).AddComponent<Renderer>();
        feature.hoodDecalRenderer = Make("HoodDecal", vehicle).AddComponent<SpriteRenderer>();
        feature.leftDoorDecalRenderer = Make("LeftDoorDecal", vehicle).AddComponent<SpriteRenderer>();
        feature.rightDoorDecalRenderer = Make("RightDoorDecal", vehicle).AddComponent<SpriteRenderer>();
        feature.wheels = new Transform[4];
        feature.caliperRenderers = new Renderer[4];
        for (int w = 0; w < 4; w++)
        {
            feature.wheels[w] = Make("Wheel" + w, vehicle).transform;
            // Each wheel gets Rim0 to Rim2 as children, all active at first; Look reports the
            // first one that is active.
            for (int r = 0; r < 3; r++) Make("Rim" + r, feature.wheels[w].gameObject, typeof(Renderer));
            feature.caliperRenderers[w] = Make("Caliper" + w, vehicle).AddComponent<Renderer>();
        }
        return feature;
    }

    protected static string Look(VehicleFeature f)
    {
        Transform wheel = f.wheels[0];
        // FirstOrDefault yields 0 when no rim is active, so "rim 0" can mean either the first rim
        // or none.
        int rim = Enumerable.Range(0, wheel.childCount).FirstOrDefault(i => wheel.GetChild(i).gameObject.activeSelf);
        // A decal renderer with no sprite prints an empty name.
        return $"{f.name}: paint {Hex(f.bodyRenderer.material.color)}, hood {f.hoodDecalRenderer.sprite?.name}, " +
               $"doors {f.leftDoorDecalRenderer.sprite?.name}/{f.rightDoorDecalRenderer.sprite?.name}, rim {rim}, " +
               $"rim colour {Hex(wheel.GetChild(0).GetComponent<Renderer>().material.color)}, caliper {Hex(f.caliperRenderers[0].material.color)}";
    }
}
