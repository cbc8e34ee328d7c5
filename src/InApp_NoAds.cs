using UnityEngine;
using UnityEngine.UI;

public class InApp_NoAds : MonoBehaviour
{
    public static InApp_NoAds instance;

    //Coin packs: product ids and their price texts on the store popup
    public string[] productIds;
    public Text[] priceTexts;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    //Each coin pack's price from the store
    public void SetPriceText()
    {
        for (int i = 0; i < productIds.Length; i++)
            priceTexts[i].text = AppStore.LocalizedPrice(productIds[i]);
    }
}
