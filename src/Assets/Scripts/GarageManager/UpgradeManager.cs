/*
 * Runs the upgrade screen for one car. SetUpMenu shows that car's model and the canvas,
 * UpgradeStats fills five upgrade rows from the shared car data, and Upgrade spends gold to raise
 * one stat's level. Each level is capped at 20 and costs 150 plus 50 per level already bought,
 * reduced by the garage manager's sale percentage. After a purchase the data is saved and the rows
 * are redrawn from the stored levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    public GarageManager garageManager;

    CarClass curretCarClass;
    public UpgradeLable[] upgradesLabel;

    CarClass currntCarClass;
    public int curretCarInt;

    public Text goldText;

    [SerializeField]
    public Color useUpdateColor;
    [SerializeField]
    public Color notusedUpdateColor;
    public GameObject upgradeCanvas;
    /// <summary>
    /// Read from the garage manager on every use, so a sale change takes effect on the next redraw
    /// or purchase.
    /// </summary>
    int sale { get { return MenuManager.instance.garageManager.sale; } }

    public void UpdateGoldText()
    {
        goldText.text = PlayerData.Gold.ToString();
    }

    public CarInfo currentCarInfo
    {
        get { return PlayerData.carInformation.GetCarPack(currntCarClass).carInfo[curretCarInt]; }
        set { PlayerData.carInformation.GetCarPack(currntCarClass).carInfo[curretCarInt] = value; }
    }


    bool onUpgradeMeny = true;


    /// <summary>
    /// Rows below level 20 show a "+20" label, an enabled button and the undiscounted price: level
    /// 0 shows 150 and level 19 shows 1100. Rows at the cap blank those texts and disable the
    /// button.
    /// </summary>
    public void UpgradeStats()
    {
        curretCarClass = CarClass.derbu;
        for (int i = 0; i < 5; i++)
        {
            if (currentCarInfo.Upgrades[i] < 20)
            {

                upgradesLabel[i].upCount.text = "+20";
                upgradesLabel[i].upgradeButton.interactable = true;
                upgradesLabel[i].priseToUp.text = ((currentCarInfo.Upgrades[i] * 50) + 150).ToString();

                if (MenuManager.instance.garageManager.sale > 0)
                {
                    upgradesLabel[i].saleText.text = "-" + sale.ToString() + "%";
                }
                else
                {
                    upgradesLabel[i].saleText.text = string.Empty;

                }

            }
            else
            {
                upgradesLabel[i].saleText.text = string.Empty;
                upgradesLabel[i].upCount.text = string.Empty;
                upgradesLabel[i].upgradeButton.interactable = false;
            }


            SetUpCircls(currentCarInfo.Upgrades[i], 20, upgradesLabel[i].progress);
        }

        // These are the same stat formulas as in the garage car panel, so both screens show
        // matching values.
        upgradesLabel[0].paramCount.text = ((currentCarInfo.originalSats[0] + currentCarInfo.Upgrades[0] * 20) + ((currentCarInfo.originalSats[0] + currentCarInfo.Upgrades[0] * 30) * (currentCarInfo.bodyKits.front * 0.03))).ToString();
        upgradesLabel[1].paramCount.text = (currentCarInfo.originalSats[1] + currentCarInfo.Upgrades[1] * 30).ToString();
        upgradesLabel[2].paramCount.text = (currentCarInfo.originalSats[2] + currentCarInfo.Upgrades[2] * 30 + currentCarInfo.bodyKits.button * 150 +currentCarInfo.bodyKits.porogi * 350).ToString();
        upgradesLabel[3].paramCount.text = (currentCarInfo.originalSats[3] + currentCarInfo.Upgrades[3] * 0.5 + ((currentCarInfo.originalSats[3] + currentCarInfo.Upgrades[3] * 0.5) * (currentCarInfo.bodyKits.front * 0.01)) + ((currentCarInfo.originalSats[3] + currentCarInfo.Upgrades[3] * 0.5) * (currentCarInfo.bodyKits.button * 0.01))).ToString() + " %";
        upgradesLabel[4].paramCount.text= (currentCarInfo.originalSats[4] + currentCarInfo.Upgrades[4] * 20).ToString();



        UpdateGoldText();
    }

    /// <summary>
    /// Fill is (level + 1) / (max + 1). With max 20, level 0 fills 1/21 ≈ 0.05 and level 19 fills
    /// 20/21 ≈ 0.95; only level 20 or more fills completely.
    /// </summary>
    private void SetUpCircls(float CurrentLvl, int MaxLvlUpdate, Image progressImage)
    {
        if (CurrentLvl >= MaxLvlUpdate)
        {
            progressImage.fillAmount = 1f;
        }
        else
        {
            progressImage.fillAmount = ((CurrentLvl + 1f) / (MaxLvlUpdate + 1));
        }
    }


    public void OffAllUpgradesButtons()
    {
        for (int i = 0; i < 5; i++)
        {
            upgradesLabel[i].upgradeLable.SetActive(false);
            upgradesLabel[i].progress.color = useUpdateColor;
        }
    }

    public void Upgrade(int id)
    {
        // This is integer math, so division truncates: level 3 with sale 15 costs 300 - 4500 / 100
        // = 300 - 45 = 255.
        int price = (currentCarInfo.Upgrades[id] * 50 + 150) - ((currentCarInfo.Upgrades[id] * 50 + 150) * sale / 100);

        // The gold balance and the level cap are both checked here, so a click on a stale button
        // changes nothing.
        if (PlayerData.Gold >= price && currentCarInfo.Upgrades[id] < 20)
        {
            MenuManager.instance.audioManagerMenu.upgradeSound.Play();


            PlayerData.Gold -= price;
            // The level rises before saving so the stored data includes it; UpgradeStats then
            // redraws prices and progress from the new level.
            currentCarInfo.Upgrades[id]++;
            PlayerData.instance.SaveData();
            garageManager.UpdateGoldText();
            UpgradeStats();
        }

    }


    /// <summary>
    /// Order matters here. All garage cars are hidden before the chosen one is shown, and the rows
    /// are filled before OffAllUpgradesButtons hides every row's upgradeLable and resets the
    /// progress colour.
    /// </summary>
    public void SetUpMenu(int curCar)
    {
        MenuManager.instance.garageManager.OffAllCars();

        curretCarInt = curCar;
        MenuManager.instance.garageManager.carsInMenu[curretCarInt].SetActive(true);
        upgradeCanvas.SetActive(true);
        UpgradeStats();
        OffAllUpgradesButtons();

    }
}
