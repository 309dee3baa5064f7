/*
 * Runs the garage screen. ShowGarage and ReturnFromUpgrades reload the gold from PlayerData, show
 * the canvas and refresh every CarInMenu entry, the mission start button and the displayed car.
 * ToUpgradeMeny hides the canvas and passes a car index to the upgrade manager. RefrechCars shows
 * only the carsInMenu object at the current car index, so that index must lie within the array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GarageManager : MonoBehaviour
{
    public UpgradeManager upgradeManager;
    public GameObject garageCanvas;
    public Text GoldText;

    public bool startMission;
    public GameObject startMissionButton;

    public StoryManager storyManager;

    public int sale = 0;

    public GameObject[] carsInMenu;
    public List<CarInMenu> carsInMenyList;

    public void UpdateGoldText()
    {
        // Reloads the saved data first so the text shows the stored gold rather than a value held
        // in memory.
        PlayerData.instance.LoadData();
        GoldText.text = PlayerData.Gold.ToString();
    }

    public void ShowGarage(bool startMission)
    {   

        UpdateGoldText();
        this.startMission = startMission;
        garageCanvas.SetActive(true);
        RefrechButtons();
        // sale is reset to 0 each time the garage is opened this way; ReturnFromUpgrades leaves it
        // as it is.
        sale = 0;
    }

    public void ReturnFromUpgrades()
    {
        UpdateGoldText();
        garageCanvas.SetActive(true);
        RefrechButtons();
    }

    public void ToUpgradeMeny(int carInMenyInt)
    {
        garageCanvas.SetActive(false);
        upgradeManager.SetUpMenu(carInMenyInt);
    }
    public void OffAllCars()
    {
        foreach (var item in carsInMenu)
        {
            item.SetActive(false);
        }
    }
    public void RefrechCars()
    {
        OffAllCars();
        carsInMenu[PlayerData.carInformation.currentCarInt].SetActive(true);
    }

    public void RefrechButtons()
    {
        foreach (CarInMenu item in carsInMenyList)
        {
            item.RefrechAll();
        }

        startMissionButton.SetActive(startMission);
        RefrechCars();
        UpdateGoldText();
    }

    public void StartButton()
    {
        MenuManager.instance.Loadlevel();
        MenuManager.instance.audioManagerMenu.startSound.Play();
    }
}
