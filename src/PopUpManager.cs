using UnityEngine;
using UnityEngine.UI;

//######################################

public class PopUpManager : MonoBehaviour
{

    //######################################

    #region Variables

    /// <summary>
    /// Raised by the confirm button with the menu type that opened the pop-up.
    /// </summary>
    public event System.Action<int> OnConfirmationClicked;

    private GameObject popUp;
    private Text shoppingBasketText;
    private string vehicleName;
    /// <summary>
    /// 2 is the customization's shopping basket.
    /// </summary>
    private int menuType;
    /// <summary>
    /// One name per customization state, in the same order.
    /// </summary>
    private readonly string[] itemNames = { "Paint", "Hood Decal", "Door Decal", "Rims", "Rim Color", "Caliper Color" };

    #endregion

    //######################################

    #region Singleton

    private static PopUpManager instance;

    public static PopUpManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        popUp = transform.Find("PopUp").gameObject;
        shoppingBasketText = transform.Find("PopUp/BasketText").GetComponent<Text>();
        transform.Find("PopUp/ConfirmButton").GetComponent<Button>().onClick.AddListener(ConfirmClicked);
    }
    #endregion

    //######################################

    #region Main Methods

    public void SetVehicleNameForPopUp(string name)
    {
        vehicleName = name;
    }

    /// <summary>
    /// Lists the vehicle when it has a price, each slot with a price, then the total.
    /// </summary>
    public void SetShoppingBasketText(int[] prices, int vehiclePrice, int total)
    {
        string text = string.Empty;
        if (vehiclePrice > 0)
        {
            text += string.Format("{0}: {1:0,0}\n", vehicleName, vehiclePrice);
        }
        for (int i = 0; i < prices.Length; i++)
        {
            if (prices[i] > 0)
            {
                text += string.Format("{0}: {1:0,0}\n", itemNames[i], prices[i]);
            }
        }
        shoppingBasketText.text = text + string.Format("Total: {0:0,0}", total);
        menuType = 2;
        popUp.SetActive(true);
    }

    private void ConfirmClicked()
    {
        popUp.SetActive(false);
        if (OnConfirmationClicked != null)
        {
            OnConfirmationClicked(menuType);
        }
    }

    /// <summary>
    /// Takes the total off the player's coins.
    /// </summary>
    public void Checkout(int total)
    {
        SaveManager.SaveCoins(SaveManager.GetCoins() - total);
    }

    #endregion
}
