/*
 * Drives the main menu, garage, upgrade screen and level list with tap commands, and checks both
 * the printed screen and the game state behind it. Screen output is lines such as "text path:
 * value" or "button path: on", which the tests match with Contains. Each test starts from a fresh
 * save with 3000 gold and derby1 owned. Several tests call Restart after a change to confirm that
 * it was written to the save folder and read back.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void NewGameStartsWithDefaultsAndProgressIsReadBack()
    {
        Assert.Equal(3000, PlayerData.Gold);
        Assert.Equal(MissionType.carrer, PlayerData.instance.missionType);
        Assert.Equal("derby1", PlayerData.carInformation.currentCar.name);
        Assert.True(PlayerData.carInformation.currentCar.Bougth);
        Assert.Equal(0, PlayerData.currentHigeLevel);
        // The data file and the PlayerPrefs JSON both exist right after startup, and gold is
        // stored under GoldCurrent.
        Assert.True(File.Exists(Path.Combine(save, "playerDatav0_1.dat")));
        Assert.Contains("\"GoldCurrent\":3000", File.ReadAllText(Path.Combine(save, "PlayerPrefs.json")));

        // Car 1 costs 2000 of the 3000 gold, so 1000 remains after the restart. Steer2 stores
        // steering type 2.
        Run("tap Garage", "tap Buy 1", "tap Steer2");
        Restart();
        Assert.Equal(1000, PlayerData.Gold);
        Assert.True(PlayerData.carInformation.GetCarOfType(CarType.derby2, CarClass.derbu).Bougth);
        Assert.Equal(2, PlayerData.steeringType);
    }

    [Fact]
    public void GarageShowsGoldStatsPricesAndTheCurrentCar()
    {
        string screen = Run("tap Garage");
        Assert.Contains("text Canvas/Garage/Gold: 3000", screen);
        Assert.Contains("text Canvas/Garage/Car1/HitPower: 120", screen);
        Assert.Contains("text Canvas/Garage/Car1/Durability: 1150", screen);
        Assert.Contains("text Canvas/Garage/Car1/Protection: 11 %", screen);
        Assert.Contains("text Canvas/Garage/Car0/Buy/Text: Current car", screen);
        // Car1 costs 2000, which the player can afford, so its Buy button is on. Car2's button is
        // off, and an unowned car gets no Tune button.
        Assert.Contains("text Canvas/Garage/Car1/Buy/Text: 2000", screen);
        Assert.Contains("button Canvas/Garage/Car1/Buy: on", screen);
        Assert.Contains("button Canvas/Garage/Car2/Buy: off", screen);
        Assert.DoesNotContain("Car1/Tune", screen);
        Assert.True(Garage.carsInMenu[0].activeSelf);
        Assert.False(Garage.carsInMenu[1].activeSelf);
    }

    [Fact]
    public void BuyingACarTakesItsPriceAndPlaysTheBuySound()
    {
        string screen = Run("tap Garage", "tap Buy 1");
        Assert.Contains("text Canvas/Garage/Gold: 1000", screen);
        Assert.Contains("button Canvas/Garage/Car1/Tune: on", screen);
        Assert.True(PlayerData.carInformation.GetCarOfType(CarType.derby2, CarClass.derbu).Bougth);
        Assert.True(MenuManager.instance.audioManagerMenu.buyCarSound.isPlaying);
        Assert.Contains("\"GoldCurrent\":1000", File.ReadAllText(Path.Combine(save, "PlayerPrefs.json")));
    }

    [Fact]
    public void ChoosingAnOwnedCarMakesItTheOnlyCurrentOne()
    {
        // The first Buy 1 purchases derby2. The second tap, on a car that is now owned, makes it
        // the current car instead.
        string screen = Run("tap Garage", "tap Buy 1", "tap Buy 1");
        Assert.Contains("text Canvas/Garage/Car1/Buy/Text: Current car", screen);
        Assert.Equal("derby2", PlayerData.carInformation.currentCar.name);
        Assert.False(PlayerData.carInformation.GetCarOfType(CarType.derby1, CarClass.derbu).current);
        Assert.True(Garage.carsInMenu[1].activeSelf);
        Assert.False(Garage.carsInMenu[0].activeSelf);
        Restart();
        Assert.Equal("derby2", PlayerData.carInformation.currentCar.name);
    }

    [Fact]
    public void UpgradeRaisesTheStatTakesItsPriceAndBackReturnsToTheGarage()
    {
        // At upgrade level 0, stat 0 shows the value 100 and the price 150.
        string screen = Run("tap Garage", "tap Tune", "tap Stat 0");
        Assert.Contains("text Canvas/Upgrades/Stat0/Value: 100", screen);
        Assert.Contains("text Canvas/Upgrades/Stat0/Panel/Price: 150", screen);
        // One step raises the value by 20, to 120, and the next price by 50, to 200.
        screen = Run("tap Up");
        Assert.Equal(1, PlayerData.carInformation.currentCar.Upgrades[0]);
        Assert.Equal(2850, PlayerData.Gold);
        Assert.Contains("text Canvas/Upgrades/Stat0/Value: 120", screen);
        Assert.Contains("text Canvas/Upgrades/Stat0/Panel/Price: 200", screen);
        Assert.True(MenuManager.instance.audioManagerMenu.upgradeSound.isPlaying);
        // With sale 10 the next prices, 200 and 250, drop to 180 and 225, so gold goes from 2850
        // to 2445.
        Garage.sale = 10;
        Run("tap Up", "tap Up");
        Assert.Equal(2850 - 180 - 225, PlayerData.Gold);
        Run("tap Back");
        Assert.True(Garage.garageCanvas.activeSelf);
        Assert.False(Garage.upgradeManager.upgradeCanvas.activeSelf);
    }

    [Fact]
    public void CareerShowsTheOpenLevelsAndStartLoadsItsArena()
    {
        string screen = Run("tap Career");
        Assert.Contains("button Canvas/Levels/LevelList/Level#0: on", screen);
        Assert.Contains("button Canvas/Levels/LevelList/Level#1: off", screen);
        Assert.Contains("image Canvas/Levels/LevelList/Level#1/Mask/Lock", screen);
        // Tapping the locked Level 1 and then Level 0 leaves level 0 selected, which enables
        // Start.
        screen = Run("tap Level 1", "tap Level 0");
        Assert.Contains("button Canvas/Garage/Start: on", screen);
        // The first line printed by Start names the loaded scene, here Port for the first map.
        Assert.Equal("Port", Run("tap Start").Split('\n')[0].Replace("scene ", ""));
    }

    [Fact]
    public void RandomMissionPicksAnOwnedCarAndAnArena()
    {
        Run("tap Garage", "tap Buy 1", "tap Random");
        Assert.Equal(MissionType.random, PlayerData.instance.missionType);
        Assert.True(PlayerData.carInformation.currentCar.Bougth);
        // The chosen pack decides the arena: pack 0 loads Port and otherwise Deck.
        Assert.Equal(PlayerData.missionPack == 0 ? "Port" : "Deck", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // Finishing a random match and going back through Career must reset the mission type to
        // career and select career level 0.
        Run("tap KillAll", "wait 2", "tap Menu", "wait 0.1", "tap Career", "tap Level 0", "tap Start", "wait 0.1");
        Assert.Equal(MissionType.carrer, PlayerData.instance.missionType);
        Assert.Same(GameManager.instance.tackManager.carrerlevels[0], GameManager.instance.tackManager.CurrentLevel);
    }

    [Fact]
    public void MenuChoicesShowClassMapAndChapters()
    {
        // Class1 selects monster trucks and Map1 selects the deck map, which changes the labels
        // and the car image.
        string screen = Run("tap Class1", "tap Map1");
        Assert.Contains("text Canvas/Main/CarName: Monster Trucks", screen);
        Assert.Contains("text Canvas/Levels/MapName: USS “Battlefield“", screen);
        Assert.Equal("monster", MenuManager.instance.carImageinMaps.sprite.name);
        Assert.Equal(CarClass.monsterTrack, MenuManager.instance.curretCarClassSelekt);
        Assert.Contains("button Canvas/Main/Chapter0: on", Run("tap Chapters"));
        Run("tap Solo");
        Assert.Equal(MissionType.random, PlayerData.instance.missionType);
    }

    [Fact]
    public void FreeCoinsAddAHundredGold()
    {
        // Earn adds 100 gold to the main menu total, and the amount still shows in the garage
        // after a restart.
        Assert.Contains("text Canvas/Main/Money: 3100", Run("tap Earn"));
        Restart();
        Assert.Contains("text Canvas/Garage/Gold: 3100", Run("tap Garage"));
    }

    [Fact]
    public void ButtonsPlayTheTapSound()
    {
        Run("tap Class0");
        Assert.True(MenuManager.instance.audioManagerMenu.tapSound.isPlaying);
    }

    [Fact]
    public void MenuCameraTurnsAndSwingsToTheGarage()
    {
        Transform camera = MenuManager.instance.mainCamera.transform.parent;
        Run("wait 1");
        // After one second of turning, the menu camera rig's yaw is between 29 and 33 degrees.
        Assert.InRange(camera.eulerAngles.y, 29f, 33f);
        // Opening the garage switches cameras and sets the rig's speed to 70. After three seconds
        // its yaw is near 285 degrees.
        Run("tap Garage", "wait 3");
        Assert.True(MenuManager.instance.garageCamera.activeSelf);
        Assert.False(MenuManager.instance.mainCamera.activeSelf);
        Assert.Equal(70, camera.GetComponent<CameraRotation>().speed);
        Assert.InRange(camera.eulerAngles.y, 284f, 286f);
    }

    [Fact]
    public void ClearResetsProgress()
    {
        Run("tap Garage", "tap Buy 1", "tap Buy 1");
        // The menu command runs PlayerData.ClearData and reports it. After the restart the garage
        // shows default gold, derby1 as the current car and car 1 for sale again.
        Assert.Contains("ran PlayerData.ClearData on PlayerData", Run("menu Clear"));
        Restart();
        string garage = Run("tap Garage");
        Assert.Contains("text Canvas/Garage/Gold: 3000", garage);
        Assert.Contains("text Canvas/Garage/Car0/Buy/Text: Current car", garage);
        Assert.Contains("text Canvas/Garage/Car1/Buy/Text: 2000", garage);
    }
}
