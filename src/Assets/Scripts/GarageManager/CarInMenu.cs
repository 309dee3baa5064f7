/*
 * Shows one garage car's five stats and its buy/select button, reading the car from the shared
 * PlayerData.carInformation through currntCarClass and curretCarInt. RefrechAll redraws the button
 * and the stat labels. OnBuyButton either makes an owned car current or buys an unowned one with
 * gold. Both paths save PlayerData and ask the garage manager to refresh its buttons, and the
 * upgrade button hands this car's index to the garage manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarInMenu : MonoBehaviour
{
   
    public Text hitPower;
    public Text Engine;
    public Text Durability;
    public Text Protection;
    public Text Control;

  
    CarClass currntCarClass;
    public int curretCarInt;

    public GameObject BuyButton;
    public Button BuyButtonButton;
    public GameObject coinImage;
    public Text BuyButtonText;
    public Text saleText;

    public GameObject UpgradeButton;

    /// <summary>
    /// Every get and set goes to the entry at curretCarInt in the pack for currntCarClass, so each
    /// use reads the live shared data.
    /// </summary>
    public CarInfo currentCarInfo
    {
        get { return PlayerData.carInformation.GetCarPack(currntCarClass).carInfo[curretCarInt]; }
        set { PlayerData.carInformation.GetCarPack(currntCarClass).carInfo[curretCarInt] = value; }
    }

    /// <summary>
    /// Owned cars get a label with no coin icon and an empty sale text. Unowned cars show Price
    /// with the coin icon, and the button is interactable only when the discounted price fits in
    /// PlayerData.Gold. The sale percentage appears in saleText.
    /// </summary>
    void RefrechBuyButton()
    {

        if (currentCarInfo.Bougth)
        {
            saleText.text = string.Empty;

            if (PlayerData.carInformation.GetCarOfType(currentCarInfo.type, currntCarClass).current)
            {
                BuyButton.SetActive(true);
                BuyButtonButton.interactable = true;
                BuyButtonText.text = "Current car";
                coinImage.SetActive(false);

            }
            else
            {
                BuyButton.SetActive(true);
                BuyButtonButton.interactable = true;
                BuyButtonText.text = "Выбрать эту машину";
                coinImage.SetActive(false);
            }


        }
        else
        {
            BuyButton.SetActive(true);
            BuyButtonText.text = currentCarInfo.Price.ToString();
            coinImage.SetActive(true);

            // The discounted price is Price minus sale percent: Price 1000 with sale 15 gives 1000
            // - 150 = 850.
            if ((currentCarInfo.Price - currentCarInfo.Price * MenuManager.instance.garageManager.sale / 100) <= PlayerData.Gold)
            {
                BuyButtonButton.interactable = true;
            }
            else
            {
                BuyButtonButton.interactable = false;
            }

            if (MenuManager.instance.garageManager.sale > 0)
            {
                saleText.text = "-" + MenuManager.instance.garageManager.sale.ToString() + "%";
            }
            else
            {
                saleText.text = string.Empty;

            }
        }
    }

    public void OnBuyButton()
    {
        if (currentCarInfo.Bougth)
        {   


            // Clearing runs before the new flags are set. Then the chosen car and its pack are
            // marked current and the result is saved.
            PlayerData.carInformation.ClearCurrent();
            PlayerData.carInformation.GetCarOfType(currentCarInfo.type, currntCarClass).current = true;
            PlayerData.carInformation.GetCarPack(currntCarClass).curretClass = true;
            PlayerData.instance.SaveData();
            MenuManager.instance.garageManager.RefrechButtons();
        }

        else if ((currentCarInfo.Price - currentCarInfo.Price * MenuManager.instance.garageManager.sale / 100) <= PlayerData.Gold)
        {
            BuyCar();
        }
        else
        {
            Debug.Log("ER!");
        }
    }

    void BuyCar()
    {
        // The affordability check is repeated here, so no gold is spent when the balance is short.
        if ((currentCarInfo.Price - currentCarInfo.Price * MenuManager.instance.garageManager.sale / 100) <= PlayerData.Gold)
        {
            // Ownership is set through GetCarOfType for this car's type and class. The RefrechAll
            // call below then switches the label to the select text and shows the upgrade button.
            PlayerData.carInformation.GetCarOfType(currentCarInfo.type, currntCarClass).Bougth = true;
            PlayerData.Gold -= (currentCarInfo.Price - currentCarInfo.Price * MenuManager.instance.garageManager.sale / 100);
            PlayerData.instance.SaveData();
            MenuManager.instance.audioManagerMenu.buyCarSound.Play();
            RefrechAll();
            MenuManager.instance.garageManager.RefrechButtons();
        }
        else
        {
            return;
        }
    }

    public void RefrechAll()
    {
        RefrechBuyButton();
        
        // Hit power adds 20 per upgrade level, plus 3% per front body kit level on a base that
        // counts 30 per upgrade. For example, original 100, 2 upgrades and front 1 give 140 + 160
        // × 0.03 = 144.8.
        hitPower.text = ((currentCarInfo.originalSats[0] + currentCarInfo.Upgrades[0] * 20) + ((currentCarInfo.originalSats[0] + currentCarInfo.Upgrades[0] * 30) * (currentCarInfo.bodyKits.front * 0.03))).ToString();
        Engine.text = (currentCarInfo.originalSats[1] + currentCarInfo.Upgrades[1] * 30).ToString();
        // Durability example: original 500, 2 upgrades, button 1 and porogi 1 give 500 + 60 + 150
        // + 350 = 1060.
        Durability.text = (currentCarInfo.originalSats[2] + currentCarInfo.Upgrades[2] * 30 + currentCarInfo.bodyKits.button * 150 + currentCarInfo.bodyKits.porogi * 350).ToString();
        // Protection is p = original + 0.5 per upgrade, raised by 1% per front and per button
        // level. For example, original 10, 4 upgrades, front 1 and button 2 give 12 × 1.03 = 12.36
        // %.
        Protection.text = (currentCarInfo.originalSats[3] + currentCarInfo.Upgrades[3] * 0.5 + ((currentCarInfo.originalSats[3] + currentCarInfo.Upgrades[3] * 0.5) * (currentCarInfo.bodyKits.front * 0.01)) + ((currentCarInfo.originalSats[3] + currentCarInfo.Upgrades[3] * 0.5) * (currentCarInfo.bodyKits.button * 0.01))).ToString()+" %";
        Control.text = (currentCarInfo.originalSats[4] + currentCarInfo.Upgrades[4] * 20).ToString();

 
        // Upgrades are offered only for owned cars.
        UpgradeButton.SetActive(currentCarInfo.Bougth);
        }

    public void Upgrade()
    {    
        MenuManager.instance.garageManager.ToUpgradeMeny(curretCarInt);
    }
}
