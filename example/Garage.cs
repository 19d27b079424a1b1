// The garage scene as the engine would load it, and the clicks that the garage's commands stand for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Garage : Scene
{
    public readonly VehicleCustomization customization;
    public readonly VehicleListManager vehicles;
    public readonly MenuManager menus;
    public readonly QualityManager quality;
    public readonly GameObject container;
    public readonly Image fade;
    private readonly GameObject cameras;

    public Garage()
    {
        // The project's quality settings: six levels, launched at High.
        QualitySettings.names = new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        // SetQualityLevel ignores an index outside names, so names must be assigned first; with
        // the stub's empty default list, level 3 would be refused and the level would stay 0.
        QualitySettings.SetQualityLevel(3);

        // Screen prints this Image's alpha as the fade line, and the fade root is woken second,
        // right after the audio manager.
        fade = Make("Fader", null, typeof(RectTransform), typeof(Image), typeof(Fader)).GetComponent<Image>();
        GameObject popUps = Make("PopUpCanvas", null, typeof(RectTransform), typeof(PopUpManager));
        GameObject popUp = Make("PopUp", popUps, typeof(RectTransform));
        Make("BasketText", popUp, typeof(RectTransform), typeof(Text));
        Make("ConfirmButton", popUp, typeof(RectTransform), typeof(Button));
        // GameObject.Find only sees active objects, so "confirm" finds no ConfirmButton and throws
        // "not on screen" until something shows PopUp again.
        popUp.SetActive(false);
        quality = Make("QualityManager", null).AddComponent<QualityManager>();
        cameras = Make("Cameras", null);
        // Only Camera0 starts active; Screen lists the cameras whose own activeSelf is set, so it
        // reads "camera: Camera0" at load.
        for (int i = 0; i < 6; i++) Make("Camera" + i, cameras).SetActive(i == 0);

        // Both vehicles share these two lists; four prices give four decals, for example Hood0 to
        // Hood3, priced 0, 800, 1200 and 2000.
        VehicleDecalList hood = Decals("Hood", 0, 800, 1200, 2000), door = Decals("Door", 0, 700, 1100, 1800);
        vehicles = Make("Vehicles", null).AddComponent<VehicleListManager>();
        // Vehicle0 costs 0 and Vehicle1 costs 20000; they are reparented under Vehicles below, so
        // they are woken through that root rather than passed to Load themselves.
        vehicles.vehicles = new List<GameObject> { Vehicle("Vehicle0", 0, hood, door).gameObject, Vehicle("Vehicle1", 20000, hood, door).gameObject };
        vehicles.vehicles.ForEach(v => v.transform.SetParent(vehicles.transform, false));

        GameObject canvas = Make("MenuCanvas", null, typeof(RectTransform));
        GameObject group = Make("MainMenuCanvasGroup", canvas, typeof(RectTransform));
        menus = group.AddComponent<MenuManager>();
        GameObject vehicleMenu = Make("VehicleMenu", group, typeof(RectTransform), typeof(TopMenu));
        Make("Title", vehicleMenu, typeof(RectTransform)).AddComponent<Text>().text = "GARAGE";
        GameObject menu = Make("CustomizationMenu", group, typeof(RectTransform), typeof(TopMenu));
        Make("Price", Make("ShoppingCart", menu, typeof(RectTransform)), typeof(RectTransform), typeof(Text));
        // The "item" command clicks this grid's children by their index, in the order the
        // customization script adds them.
        container = Make("Container", Make("ScrollView", menu, typeof(RectTransform), typeof(ScrollRect)), typeof(RectTransform));
        container.AddComponent<GridLayoutGroup>().spacing = new Vector2(10, 10);
        customization = menu.AddComponent<VehicleCustomization>();
        customization.customizationElementContainer = container;
        customization.vehicleListManager = vehicles;
        // The right button's label is a Text component, so Screen reports it with the other
        // visible texts.
        customization.rightSideButtonText = Make("Text", Make("RightButton", menu, typeof(RectTransform)), typeof(RectTransform)).AddComponent<Text>();
        // The button prefabs are assets: they stay out of the scene.
        customization.colorButton = customization.rimColorButton = customization.caliperColorButton = ButtonPrefab("ColorButton", null);
        // Decal and rim buttons get an extra image inside ImageContainer; the three colour fields
        // share one prefab that has none.
        customization.decalButton = ButtonPrefab("DecalButton", "DecalImage");
        customization.rimButton = ButtonPrefab("RimButton", "RimImage");

        // Load wakes these roots in this order, so AudioManager's Awake runs before any other
        // script's. The button prefabs are not roots, so no frame updates them and
        // FindObjectsOfType never sees them.
        PlayerLoop.Load(Audio(), fade.gameObject, popUps, Make("Analytics", null, typeof(GarnorexGoogleAnalytics)), quality.gameObject,
                        cameras, hood.gameObject, door.gameObject, vehicles.gameObject, canvas);
    }

    /// <summary>
    /// Builds the prefab's fixed hierarchy: ImageContainer, an optional named image inside it, and
    /// CoinTextImageHolder/CostText. It returns the Transform, since that is the type the
    /// customization fields hold.
    /// </summary>
    private static Transform ButtonPrefab(string name, string image)
    {
        GameObject button = Make(name, null, typeof(RectTransform), typeof(Button), typeof(CustomizationIndex));
        GameObject imageContainer = Make("ImageContainer", button, typeof(RectTransform), typeof(Image));
        if (image != null) Make(image, imageContainer, typeof(RectTransform), typeof(Image));
        Make("CostText", Make("CoinTextImageHolder", button, typeof(RectTransform), typeof(Image)), typeof(RectTransform), typeof(Text));
        return button.transform;
    }

    /// <summary>
    /// Runs only the listeners that scripts added to onClick. activeInHierarchy also refuses a
    /// button whose own flag is set but which sits under a hidden parent.
    /// </summary>
    private static void Click(GameObject button)
    {
        if (button == null || !button.activeInHierarchy) throw new InvalidOperationException("not on screen");
        button.GetComponent<Button>().onClick.Invoke();
    }

    protected override void Do(string[] words)
    {
        // Picks the menu that must be on screen first. For example, "tab 2" needs
        // CustomizationMenu, "vehicle 1" needs VehicleMenu, and "menu", "confirm" and "quality"
        // need none.
        string needs = words[0] == "vehicle" ? "VehicleMenu" : words[0] is "tab" or "item" or "checkout" or "back" ? "CustomizationMenu" : null;
        // Find skips inactive objects, so a menu that is hidden, or that sits under a hidden
        // parent, counts as not shown.
        if (needs != null && GameObject.Find(needs) == null) throw new InvalidOperationException(needs + " is not shown");
        switch (words[0])
        {
            case "menu": menus.ShowMenu(words[1]); break;
            case "vehicle": vehicles.ChangeVehicle(int.Parse(words[1])); break;
            case "tab": customization.CreateCustomizationButtonsFromInt(int.Parse(words[1])); break;
            // GetChild indexes a list, so an index past the container's children throws before
            // anything is clicked.
            case "item": Click(container.transform.GetChild(int.Parse(words[1])).gameObject); break;
            case "checkout": customization.CheckoutShoppingBasket(); break;
            // Find matches the end of a path, so this hits the ConfirmButton under PopUp rather
            // than any other ConfirmButton.
            case "confirm": Click(GameObject.Find("PopUp/ConfirmButton")); break;
            // Both calls run in the same command and are followed by one frame, so the screen
            // after "back" shows their combined effect.
            case "back":
                customization.GoBackWithoutSaving();
                menus.GoToVehicleMenu();
                break;
            case "quality": quality.SetQualitySettings(int.Parse(words[1])); break;
            default: throw new FormatException("unknown command");
        }
    }

    public override string Screen()
    {
        StringBuilder screen = new StringBuilder();
        // Only Text on active objects is listed, in the order of the scene roots and then
        // depth-first through children.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            screen.AppendLine(Path(text.transform) + ": " + text.text.Replace("\n", " | "));
        screen.AppendLine("camera: " + string.Join(", ", cameras.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name)));
        screen.AppendLine(Look(vehicles.VehicleCur.GetComponent<VehicleFeature>()));
        screen.AppendLine("quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()]);
        screen.AppendLine("coins: " + SaveManager.GetCoins());
        // The "0.00" format gives, for example, an alpha of 0.5 as "0.50".
        screen.Append("fade: " + fade.color.a.ToString("0.00"));
        return screen.ToString();
    }
}
