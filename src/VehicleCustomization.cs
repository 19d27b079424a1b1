/*
 * Runs the customization screen for the vehicle currently picked in vehicleListManager. For one of
 * six categories at a time it builds a row of item buttons. A click previews the item on the
 * vehicle and, if the item isn't unlocked, puts its price in that category's basket slot. The
 * basket total, plus the vehicle price while the vehicle is locked, decides whether the right
 * button reads BUY or SAVE. Checkout either saves the unlocked choices and returns to the vehicle
 * menu, or asks PopUpManager for confirmation, whose event calls BuyCustomizationItem to unlock
 * and save everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///<summary>
///This class is initially used for the creation of customization buttons
/// and handling of the price calculations and the other functionalities 
/// it provides to the vehicle customization
///</summary>
public class VehicleCustomization : MonoBehaviour
{

    //######################################

    #region Enums

    private enum CustomizationState
    {

        /// <summary>
        /// Values 0 to 5 double as indexes into basketPrices and selectedItemIndexes, as the
        /// category number in save keys, and as the ints GetCustomizationState maps from, so their
        /// order must not change.
        /// </summary>
        COLOR, HOODDECAL, DOORDECAL, RIM, RIMCOLOR, CALIPERCOLOR

    }

    #endregion

    //######################################

    #region Variables


    public GameObject customizationElementContainer;

    [Header("Pop-Ups")]

    //PopUps
    private List<GameObject> cameraList;
    /// <summary>
    /// Supplies the current vehicle, whether it is locked, its index, and the calls that unlock it
    /// and rearrange the vehicles.
    /// </summary>
    public VehicleListManager vehicleListManager;
    private Text shoppingCartPriceText;
    public Text rightSideButtonText;
    /// <summary>
    /// Per category, the price of the selected item if it is still locked, else 0;
    /// CalculateShoppingBasket sums these with vehiclePriceForCust.
    /// </summary>
    private int[] basketPrices;

    ///<summary>
    ///Customization Button Pre-Fabs
    ///<summary>
    [Header("Button Prefabs")]

    public Transform colorButton;
    public Transform rimButton;
    public Transform decalButton;
    public Transform rimColorButton;
    public Transform caliperColorButton;

    ///<summary>
    ///rect transform container for scrolling and repetetive tasks
    ///<summary>
    private bool rectIsMoving;
    private GridLayoutGroup gridLayoutGroup;
    private RectTransform customizationListContainer;

    //Various
    private int[] selectedItemIndexes;
    /// <summary>
    /// The vehicle's price while it is locked, so buying customizations also buys the vehicle; 0
    /// once unlocked or bought.
    /// </summary>
    private int vehiclePriceForCust;

    //Vehicle Manager Related
    private GameObject vehicle;
    private VehicleFeature vehicleFeature;
    private MenuManager menuManager;

    //Enum
    private CustomizationState customizationState;



    #endregion

    //######################################

    #region Main Methods


    private void Awake()
    {

        vehiclePriceForCust = 0;
        customizationListContainer = customizationElementContainer.GetComponent<RectTransform>();
        gridLayoutGroup = customizationElementContainer.GetComponent<GridLayoutGroup>();
        menuManager = GameObject.Find("MenuCanvas/MainMenuCanvasGroup").GetComponent<MenuManager>();
        shoppingCartPriceText = transform.Find("ShoppingCart/Price").GetComponent<Text>();
        cameraList = new List<GameObject>();
        // Camera i is the view used for category i, and camera 0 is the one restored on leaving
        // the screen.
        Transform cameraListParent = GameObject.Find("Cameras").transform;
        for (int i = 0; i < cameraListParent.childCount; ++i)
        {
            cameraList.Add(cameraListParent.GetChild(i).gameObject);
        }

        rectIsMoving = false;
        customizationState = CustomizationState.COLOR;
        // Six slots, one per CustomizationState value.
        basketPrices = new int[6];
        selectedItemIndexes = new int[6];
        //Subscribe to the event that tells us that user has clicked on the buy button
        PopUpManager.Instance.OnConfirmationClicked += BuyCustomizationItem;
    }

    #endregion

    /// <summary>
    /// Runs each time the screen is shown and does nothing without a current vehicle; Awake has
    /// already built the arrays, since it runs before the first OnEnable of an active object.
    /// </summary>
    private void OnEnable()
    {

        if (vehicleListManager.VehicleCur != null)
        {
            vehicle = vehicleListManager.VehicleCur;
            vehicleFeature = vehicle.GetComponent<VehicleFeature>();
            for (int i = 0; i < selectedItemIndexes.Length; ++i)
            {
                // Reloads each saved choice and empties the basket, so previews left from an
                // earlier visit are discarded.
                selectedItemIndexes[i] = SaveManager.GetCustomizationItem(vehicle.name, i);
                basketPrices[i] = 0;
            }

            SetRightSideButtonText(!isCustomizationItemUnlocked(SaveManager.GetCustomizationItem(vehicle.name, 0), CustomizationState.COLOR));

            // isStart true keeps the paint sound from playing when the screen opens.
            CreateCustomizationButtons(CustomizationState.COLOR, true);

            // A locked vehicle's price joins the basket so it is bought with the items, and the
            // pop-up is given its name as Vehicle plus its index.
            if (vehicleListManager.isVehicleLocked())
            {
                vehiclePriceForCust = vehicleFeature.vehiclePrice;
                PopUpManager.Instance.SetVehicleNameForPopUp("Vehicle " + vehicleListManager.getCurrentVehicleIndex());
            }
            else
            {
                vehiclePriceForCust = 0;
            }

            CalculateShoppingBasket();
        }
    }

    #region Buttons

    /// <summary>
    /// Removes all customization elements from the container, to prepare
    /// it for the next customization type
    /// </summary>
    private void DeleteContainerContents()
    {
        // Destroy takes effect at the end of the frame, so the old buttons are still children
        // while the new ones are added.
        foreach (Transform child in customizationElementContainer.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Entry point for the category buttons: crossfades, switches the camera after 0.2 s through
    /// GetCustomizationState, and rebuilds the row for that category.
    /// </summary>
    public void CreateCustomizationButtonsFromInt(int state)
    {
        Fader.Instance.CrossFadeAnim();
        CreateCustomizationButtons(GetCustomizationState(state), false);
    }

    /// <summary>
    /// Gets the corresponding customization state
    /// regarding the clicked customization element 
    /// button
    /// </summary>
    private CustomizationState GetCustomizationState(int index)
    {

        // Values outside 0 to 5 fall back to COLOR, but the camera switch still uses the raw
        // value, which must be a valid position in cameraList.
        StartCoroutine(ChangeCamera(index));
        switch (index)
        {
            case 0:
                return CustomizationState.COLOR;
            case 1:
                return CustomizationState.HOODDECAL;
            case 2:
                return CustomizationState.DOORDECAL;
            case 3:
                return CustomizationState.RIM;
            case 4:
                return CustomizationState.RIMCOLOR;
            case 5:
                return CustomizationState.CALIPERCOLOR;
            default:
                return CustomizationState.COLOR;
        }
    }

    private IEnumerator ChangeCamera(int cameraNumber)
    {
        yield return new WaitForSeconds(.2f);
        ChangeCameraAngle(cameraNumber);
    }

    private void ChangeCameraAngle(int index)
    {
        // If that camera is already active nothing changes; otherwise exactly that camera is left
        // active.
        if (cameraList[index].activeSelf)
        {
            return;
        }
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (index != i)
            {
                cameraList[i].SetActive(false);
            }
            else
            {
                cameraList[i].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Creates a number of customization elements based on the
    /// type of the customization
    /// </summary>
    private void CreateCustomizationButtons(CustomizationState state, bool isStart)
    {
        // For an unlisted state count stays 0 and the prefab null, so no buttons are built.
        int count = 0;
        Transform customizationButton = null;
        switch (state)
        {
            case CustomizationState.COLOR:
                customizationState = CustomizationState.COLOR;
                count = vehicleFeature.VehicleColorList.Count;
                customizationButton = colorButton;
                // Only the paint sound is held back on start; the other categories play their
                // sound on every build.
                if (!isStart)
                {
                    AudioManager.Instance.playPaint();
                }
                break;
            case CustomizationState.HOODDECAL:
                customizationState = CustomizationState.HOODDECAL;
                count = vehicleFeature.VehicleHoodDecalList.Count;
                customizationButton = decalButton;
                AudioManager.Instance.playDecalInstall();
                break;
            case CustomizationState.DOORDECAL:
                customizationState = CustomizationState.DOORDECAL;
                count = vehicleFeature.VehicleDoorDecalList.Count;
                customizationButton = decalButton;
                AudioManager.Instance.playDecalInstall();
                break;
            case CustomizationState.RIM:
                customizationState = CustomizationState.RIM;
                count = vehicleFeature.VehicleWheelOptionList.Count;
                customizationButton = rimButton;
                AudioManager.Instance.playWheelChange();
                break;
            case CustomizationState.RIMCOLOR:
                customizationState = CustomizationState.RIMCOLOR;
                count = vehicleFeature.RimColorList.Count;
                customizationButton = colorButton;
                AudioManager.Instance.playPaint();
                break;
            case CustomizationState.CALIPERCOLOR:
                customizationState = CustomizationState.CALIPERCOLOR;
                count = vehicleFeature.CaliperColorList.Count;
                customizationButton = colorButton;
                AudioManager.Instance.playPaint();
                break;
            default:
                break;
        }

        DeleteContainerContents();

        gridLayoutGroup.cellSize = new Vector2(170, 120);
        //Create a number of buttons
        for (int a = 0; a < count; a++)
        {
            // worldPositionStays false keeps the prefab's local layout under the grid instead of
            // the spawn position.
            Transform myCustom = GameObject.Instantiate(customizationButton, new Vector2(0, 0), Quaternion.identity);
            myCustom.SetParent(customizationElementContainer.transform, false);
            Button button = myCustom.GetComponent<Button>();
            // The listener reads this stored index at click time, so each button keeps its own
            // item number.
            button.GetComponent<CustomizationIndex>().index = a;
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(
                                () =>
                                {
                                    // Preview is skipped when the item is already shown, but the
                                    // price is recomputed on every click.
                                    PreviewCustomizationItem((int)state, button.GetComponent<CustomizationIndex>().index);
                                    SetCustomizationPrice(button.GetComponent<CustomizationIndex>().index, customizationState);
                                    AudioManager.Instance.playClickEffect();
                                });



            // Fills the button's image and price tag for item a.
            ButtonSettings(ref button, a, customizationState);
        }

        //Resize the list container
        float sizeDeltaX = count * (gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x) -
                                                                     gridLayoutGroup.spacing.x;
        // Width is count cells plus the gaps between them: 5 items of 170 with spacing 10 give 5 ×
        // 180 − 10 = 890, and 0 items give −10. The next statement then sets the anchored position
        // to x 0 and y −890 / 2 = −445, as its added term is always 0.
        customizationListContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                                                                                sizeDeltaX);
        //Set the anchored position of the container to avoid jumps
        customizationListContainer.anchoredPosition = new Vector2(
                                                                  0,
                                                                  -(sizeDeltaX * 0.5f) +
                             (0 * (gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x)));

        // Restarting by name ends a wait already running, so only one scroll window is active.
        StopCoroutine("WaitForMainNumarator");
        StartCoroutine("WaitForMainNumarator");

    }

    /// <summary>
    /// Shows the item's colour or sprite, and either the price with thousands separators or, for an
    /// unlocked item, no price tag at all.
    /// </summary>
    private void ButtonSettings(ref Button button, int index, CustomizationState state)
    {
        switch (state)
        {
            case CustomizationState.COLOR:
                button.transform.Find("ImageContainer").GetComponent<Image>().color =
                                      vehicleFeature.VehicleColorList[index].color;
                if (!isCustomizationItemUnlocked(index, state))
                {
                    // The 0,0 format turns 1500 into 1,500 with the current culture's separator,
                    // and 5 into 05.
                    button.transform.FindChild("CoinTextImageHolder/CostText").GetComponent<Text>().text = string.Format("{0:0,0}", vehicleFeature.VehicleColorList[index].price);
                }
                else
                {
                    button.transform.FindChild("CoinTextImageHolder").gameObject.SetActive(false);
                }
                break;
            case CustomizationState.HOODDECAL:
                button.transform.FindChild("ImageContainer/DecalImage").GetComponent<Image>().sprite =
                                               vehicleFeature.VehicleHoodDecalList[index].vehicleDecalSprite;
                if (!isCustomizationItemUnlocked(index, state))
                {
                    button.transform.FindChild("CoinTextImageHolder/CostText").GetComponent<Text>().text = string.Format("{0:0,0}", vehicleFeature.VehicleHoodDecalList[index].vehicleDecalPrice);
                }
                else
                {
                    button.transform.FindChild("CoinTextImageHolder").gameObject.SetActive(false);
                }
                break;
            case CustomizationState.DOORDECAL:
                button.transform.FindChild("ImageContainer/DecalImage").GetComponent<Image>().sprite =
                                               vehicleFeature.VehicleDoorDecalList[index].vehicleDecalSprite;
                if (!isCustomizationItemUnlocked(index, state))
                {
                    button.transform.FindChild("CoinTextImageHolder/CostText").GetComponent<Text>().text = string.Format("{0:0,0}", vehicleFeature.VehicleDoorDecalList[index].vehicleDecalPrice);
                }
                else
                {
                    button.transform.FindChild("CoinTextImageHolder").gameObject.SetActive(false);
                }
                break;
            case CustomizationState.RIM:
                button.transform.FindChild("ImageContainer/RimImage").GetComponent<Image>().sprite =
                                          vehicleFeature.GetVehicleWheelList(index).vehicleRimSprite;
                if (!isCustomizationItemUnlocked(index, state))
                {
                    button.transform.FindChild("CoinTextImageHolder/CostText").GetComponent<Text>().text = string.Format("{0:0,0}", vehicleFeature.GetVehicleWheelList(index).vehicleWheelPrice);
                }
                else
                {
                    button.transform.FindChild("CoinTextImageHolder").gameObject.SetActive(false);
                }
                break;
            case CustomizationState.RIMCOLOR:
                button.transform.Find("ImageContainer").GetComponent<Image>().color =
                                    vehicleFeature.RimColorList[index].color;
                if (!isCustomizationItemUnlocked(index, state))
                {
                    button.transform.FindChild("CoinTextImageHolder/CostText").GetComponent<Text>().text = string.Format("{0:0,0}", vehicleFeature.RimColorList[index].price);
                }
                else
                {
                    button.transform.FindChild("CoinTextImageHolder").gameObject.SetActive(false);
                }
                break;
            case CustomizationState.CALIPERCOLOR:
                button.transform.Find("ImageContainer").GetComponent<Image>().color =
                                    vehicleFeature.CaliperColorList[index].color;
                if (!isCustomizationItemUnlocked(index, state))
                {
                    button.transform.FindChild("CoinTextImageHolder/CostText").GetComponent<Text>().text = string.Format("{0:0,0}", vehicleFeature.CaliperColorList[index].price);
                }
                else
                {
                    button.transform.FindChild("CoinTextImageHolder").gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    private void PreviewCustomizationItem(int custItemId, int index)
    {

        // Clicking the item already shown leaves the vehicle untouched.
        if (index == selectedItemIndexes[custItemId])
        {
            return;
        }

        // The new index is stored first so that checkout and purchase save what is being
        // previewed.
        selectedItemIndexes[custItemId] = index;

        //Preview the feature just by loading the item
        vehicleFeature.LoadPreviousCustomizationItem(custItemId,
                                        selectedItemIndexes[custItemId]);
    }

    /// <summary>
    /// Waits for the scrollrect to stop scrolling
    /// </summary>
    /// <returns>enumerator</returns>
    private IEnumerator WaitForMainNumarator()
    {
        // Enables vertical scrolling on the container's parent ScrollRect for about one second
        // after a rebuild, then disables it. WaitForRectangle sets rectIsMoving to true before its
        // first yield, so the loop below sees true even though it was cleared just above.
        StopCoroutine("WaitForRectangle");
        rectIsMoving = false;
        customizationListContainer.parent.GetComponent<ScrollRect>().vertical = true;
        StartCoroutine("WaitForRectangle");
        while (rectIsMoving)
        {
            yield return null;
        }
        customizationListContainer.parent.GetComponent<ScrollRect>().vertical = false;
        yield return null;
    }

    private IEnumerator WaitForRectangle()
    {
        rectIsMoving = true;
        float timeTemp = 0;
        // Counts one second of frame time using deltaTime, so the window follows the time scale.
        while (timeTemp < 1f)
        {
            timeTemp += Time.deltaTime;
            yield return null;
        }
        rectIsMoving = false;
        yield return null;
    }

    #endregion

    /// <summary>
    /// Sets the customization price according to the button 
    /// number the user  clicked
    /// </summary>
    private void SetCustomizationPrice(int index, CustomizationState state)
    {

        // For vehicle V, rim (3) item 2 is looked up under VCustomization-3--2; a value of 1 means
        // unlocked, and the item costs nothing.
        if (SaveManager.GetUnlockValue(this.vehicleFeature.transform.name
                + "Customization-" + (int)state + "--" + index) == 1)
        {

            basketPrices[(int)state] = 0;
        }
        else
        {
            basketPrices[(int)state] = GetCustomizationItemPrice(index, state);
        }

        CalculateShoppingBasket();
    }

    /// <summary>
    /// Reads the price from the list for the category; an unknown state costs 0.
    /// </summary>
    private int GetCustomizationItemPrice(int index, CustomizationState state)
    {
        switch (state)
        {
            case CustomizationState.COLOR:
                return vehicleFeature.VehicleColorList[index].price;
            case CustomizationState.HOODDECAL:
                return vehicleFeature.VehicleHoodDecalList[index].vehicleDecalPrice;
            case CustomizationState.DOORDECAL:
                return vehicleFeature.VehicleDoorDecalList[index].vehicleDecalPrice;
            case CustomizationState.RIM:
                return vehicleFeature.GetVehicleWheelList(index).vehicleWheelPrice;
            case CustomizationState.RIMCOLOR:
                return vehicleFeature.RimColorList[index].price;
            case CustomizationState.CALIPERCOLOR:
                return vehicleFeature.CaliperColorList[index].price;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Calculates the necessary price for the bought
    /// customization items
    /// </summary>
    private int CalculateShoppingBasket()
    {
        // A locked vehicle of 10000 plus a 500 rim gives 10500, shown as 10,500 with BUY; a total
        // of 0 is shown as plain 0 with SAVE, since the 0,0 format would give 00.
        int myTotalPrice = vehiclePriceForCust;

        foreach (int price in basketPrices)
        {
            myTotalPrice += price;
        }
        if (myTotalPrice > 0)
        {
            SetRightSideButtonText(true);
            shoppingCartPriceText.text = string.Format("{0:0,0}", myTotalPrice);
        }
        else
        {
            SetRightSideButtonText(false);
            shoppingCartPriceText.text = myTotalPrice.ToString();
        }
        return myTotalPrice;
    }

    private void SetRightSideButtonText(bool condition)
    {
        if (condition)
        {

            rightSideButtonText.text = "BUY";
        }
        else
        {

            rightSideButtonText.text = "SAVE";
        }
    }

    /// <summary>
    /// With nothing to pay, saves each category whose selected item is unlocked, so a locked item
    /// priced 0 isn't saved. It then rearranges the vehicles, restores camera 0 and opens the
    /// vehicle menu. Otherwise the pop-up gets the basket, vehicle price and total, and its
    /// confirmation event leads to BuyCustomizationItem.
    /// </summary>
    public void CheckoutShoppingBasket()
    {
        if (CalculateShoppingBasket() <= 0)
        {
            for (int i = 0; i < selectedItemIndexes.Length; ++i)
            {

                if (isCustomizationItemUnlocked(selectedItemIndexes[i], (CustomizationState)i))
                {

                    SaveManager.SaveCustomizationItem(this.vehicleFeature.transform.name, i, selectedItemIndexes[i]);
                }
            }
            vehicleListManager.VehicleArrangements();
            ChangeCameraAngle(0);
            menuManager.GoToVehicleMenu();
        }
        else
        {
            PopUpManager.Instance.SetShoppingBasketText(basketPrices, vehiclePriceForCust, CalculateShoppingBasket());
        }
    }

    public void BuyCustomizationItem(int menuType)
    {
        // Only menu type 2 buys; other confirmations raised by PopUpManager are ignored here.
        if (menuType == 2)
        {
            // The total is taken before the basket and vehicle price are cleared below.
            PopUpManager.Instance.Checkout(CalculateShoppingBasket());
            if (vehiclePriceForCust > 0)
            {
                vehicleListManager.UnlockVehicle();
                GarnorexGoogleAnalytics.Instance.LogEvent("In-Game Store", "Vehicle Purchase", "Vehicle " + vehicleListManager.getCurrentVehicleIndex(), vehiclePriceForCust);
            }
            for (int i = 0; i < selectedItemIndexes.Length; ++i)
            {
                // All six choices are saved and marked unlocked, including ones that were already
                // owned.
                SaveManager.SaveCustomizationItem(this.vehicleFeature.transform.name, i, selectedItemIndexes[i]);
                SaveManager.SaveUnlockValue(this.vehicleFeature.transform.name
                                    + "Customization-" + i + "--" + selectedItemIndexes[i], 1);
                // Only paid items are logged and passed to SaveUnlockedItemCountForVehicle, with
                // the category number.
                if (basketPrices[i] > 0)
                {
                    GarnorexGoogleAnalytics.Instance.LogEvent("In-Game Store", "Vehicle " + vehicleListManager.getCurrentVehicleIndex() + " Modification", "Cust-" + i + "--" + selectedItemIndexes[i], basketPrices[i]);
                    SaveManager.SaveUnlockedItemCountForVehicle(this.vehicleFeature.transform.name
                                                                                  + "CustCount", i);
                }
                // Emptied per slot so the recalculation below comes to 0 and the button reads
                // SAVE.
                basketPrices[i] = 0;
            }

            //Reset th vehicle price after it is bought
            vehiclePriceForCust = 0;

            //Recalculate price (also updates the ui)
            CalculateShoppingBasket();

            //Update the button text
            CreateCustomizationButtons(customizationState, false);
        }
    }

    /// <summary>
    /// Leaves without saving: restores camera 0 and drops the vehicle price. Once a vehicle has
    /// been loaded, it also rearranges the vehicles and calls LoadPreviousCustomizationItem with -1
    /// for each category. The basket and selections are left as they are; OnEnable resets them on
    /// the next visit.
    /// </summary>
    public void GoBackWithoutSaving()
    {
        ChangeCameraAngle(0);
        vehiclePriceForCust = 0;

        if (vehicleFeature != null)
        {
            vehicleListManager.VehicleArrangements();
            //Load previous items
            for (int i = 0; i < selectedItemIndexes.Length; i++)
            {
                vehicleFeature.LoadPreviousCustomizationItem(i, -1);
            }
        }
    }

    private bool isCustomizationItemUnlocked(int index, CustomizationState state)
    {
        // Uses vehicle.name, which matches vehicleFeature.transform.name used elsewhere, since
        // vehicleFeature is taken from that object.
        if (SaveManager.GetUnlockValue(vehicle.name
               + "Customization-" + (int)state + "--" + index) == 1)
        {

            return true;
        }

        return false;
    }
}
