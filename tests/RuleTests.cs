/*
 * Checks match rules and menu limits: steering modes, buy and upgrade price rules, recovery from a
 * corrupted save, hit damage, bomb passing, rewards and level unlocking. Matches start through
 * StartLevel, and the commands ram, drown and KillAll drive the cars. Progress is set directly on
 * PlayerData and saved before a restart or level start so the game sees it.
 */
using System.IO;
using Assets.Scripts.Game;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void SteeringChosenInTheMenuIsSavedAndUsedInTheMatch()
    {
        // Steering is chosen in the menu and survives a restart. In the match, tilt steering is on
        // and the wheel and right button are hidden.
        Run("tap Steer2");
        Restart();
        StartLevel("Career", 0);
        RCCCarControllerV2 controller = Car(0).GetComponent<RCCCarControllerV2>();
        Assert.True(controller.useAccelerometerForSteer);
        Assert.False(GameManager.instance.spawnManagerScript.whell.activeSelf);
        Assert.False(GameManager.instance.spawnManagerScript.RB.activeSelf);
    }

    [Fact]
    public void SteeringTypesSwitchControlsAndFlags()
    {
        StartLevel("Career", 0);
        RCCCarControllerV2 controller = Car(0).GetComponent<RCCCarControllerV2>();
        SpawnManager spawn = GameManager.instance.spawnManagerScript;
        // Steer1 shows the wheel, Steer2 uses tilt with no wheel, and Steer3 hides the wheel and
        // shows both side buttons. Each mode's flags are checked together.
        Run("tap Steer1");
        Assert.True(controller.steeringWheelControl && !controller.useAccelerometerForSteer && spawn.whell.activeSelf && !spawn.LB.activeSelf);
        Run("tap Steer2");
        Assert.True(!controller.steeringWheelControl && controller.useAccelerometerForSteer && !spawn.whell.activeSelf && !spawn.RB.activeSelf);
        Run("tap Steer3");
        Assert.True(!controller.steeringWheelControl && !controller.useAccelerometerForSteer && !spawn.whell.activeSelf && spawn.RB.activeSelf && spawn.LB.activeSelf);
        Assert.Equal(3, PlayerData.steeringType);
    }

    [Fact]
    public void BuyingNeedsEnoughGoldAndTheSaleLowersThePrice()
    {
        Run("tap Garage");
        // Tapping a disabled Buy button is refused. Calling OnBuyButton directly without enough
        // gold must also leave gold and ownership unchanged.
        Assert.StartsWith("Buy is not interactable", Run("tap Buy 2"));
        Garage.carsInMenyList[2].OnBuyButton();
        Assert.Equal(3000, PlayerData.Gold);
        Assert.False(PlayerData.carInformation.GetCarOfType(CarType.derby3, CarClass.derbu).Bougth);
        // The sale label shows only once the garage is redrawn, by going to Tune and back. derby3
        // then costs half price, 2500, leaving 500 gold.
        Garage.sale = 50;
        string screen = Run("tap Tune", "tap Back");
        Assert.Contains("text Canvas/Garage/Car2/Sale: -50%", screen);
        Assert.Contains("text Canvas/Garage/Gold: 500", Run("tap Buy 2"));
    }

    [Fact]
    public void UpgradePriceRisesAndStopsAtTheTopOrWithoutGold()
    {
        // Two upgrades of stat 1 cost 150 and 200, and the price shown for the next one is 250.
        Run("tap Garage", "tap Tune", "tap Stat 1", "tap Up", "tap Up");
        Assert.Equal(3000 - 150 - 200, PlayerData.Gold);
        Assert.Contains("text Canvas/Upgrades/Stat1/Panel/Price: 250", Run("screen"));
        // Setting the stat to level 20 and saving turns the Up button off when the panel is
        // reopened. A direct Upgrade(1) call charges nothing either, so gold stays at 2650.
        PlayerData.carInformation.currentCar.Upgrades[1] = 20;
        PlayerData.instance.SaveData();
        Assert.Contains("button Canvas/Upgrades/Stat1/Panel/Up: off", Run("tap Back", "tap Tune", "tap Stat 1"));
        Garage.upgradeManager.Upgrade(1);
        Assert.Equal(2650, PlayerData.Gold);
        // With only 100 gold, the 150 price for stat 0 can't be paid, so neither the level nor the
        // gold changes.
        PlayerData.Gold = 100;
        Run("tap Stat 0", "tap Up");
        Assert.Equal(0, PlayerData.carInformation.currentCar.Upgrades[0]);
        Assert.Equal(100, PlayerData.Gold);
    }

    [Fact]
    public void ACorruptedSaveFileGivesAFreshGameAndIsRewritten()
    {
        Run("tap Garage", "tap Buy 1");
        string file = Path.Combine(save, "playerDatav0_1.dat");
        // After the data file is overwritten with broken JSON, the restart starts a fresh game and
        // writes a valid file with highest level 0.
        File.WriteAllText(file, "{ not json");
        Restart();
        Assert.False(PlayerData.carInformation.GetCarOfType(CarType.derby2, CarClass.derbu).Bougth);
        Assert.True(PlayerData.carInformation.currentCar.Bougth);
        Assert.Equal(0, JsonUtility.FromJson<GameData>(File.ReadAllText(file)).currentHigeLevel);
    }

    [Fact]
    public void HitsFollowTheDamageRules()
    {
        // Level 2 is unlocked and saved first so StartLevel can select it.
        PlayerData.currentHigeLevel = 2;
        PlayerData.instance.SaveData();
        StartLevel("Career", 2);
        // A ram with value 5 leaves car 1 at full HP.
        Run("ram 0 1 5");
        Assert.Equal(Car(1).maxHP, Car(1).curretHP);
        // The 1.1 second waits keep hits apart. After two rams with value 20, car 1 is still above
        // half HP and keeps its front bumper.
        Run("wait 1.1", "ram 0 1 20", "wait 1.1", "ram 0 1 20", "wait 1.1");
        Assert.True(Car(1).curretHP > Car(1).maxHP / 2);
        Assert.Equal(Car(1).transform, Car(1).ditalsHolder.frontBumper[0].transform.parent);
        // A third ram drops car 1 below half HP, so the bumper moves under CarElementsHolder and
        // its collider stops being a trigger.
        Run("ram 0 1 20");
        Assert.True(Car(1).curretHP < Car(1).maxHP / 2);
        Assert.Equal(GameManager.instance.CarElementsHolder.transform, Car(1).ditalsHolder.frontBumper[0].transform.parent);
        Assert.False(Car(1).ditalsHolder.frontBumperColl[0].isTrigger);

        // When car 2 faces the same way as car 3, its ram does not damage car 3.
        Car(2).transform.rotation = Car(3).transform.rotation;
        Run("ram 2 3 20");
        Assert.Equal(Car(3).maxHP, Car(3).curretHP);

        // Car 4 is drowned, and a further hit leaves its HP at 0. carList then holds 7 entries.
        Run("drown 4");
        Car(4).TakeDamage(10, DitalsHolder.Storona.Front, CauseOfDeath.enemy);
        Assert.Equal(0, Car(4).curretHP);
        Assert.Equal(7, GameManager.instance.carList.Count);
    }

    [Fact]
    public void TheBombPassesOnFromTheDeadButNotToTheLastCar()
    {
        StartLevel("Career", 0);
        // The bomb is handed to car 1, and car 1 is then rammed to death, so the bomb must move to
        // a living car.
        cars.Single(car => car.carHP.IsHaveBomb).carHP.TransferBomb(Car(1));
        Run("ram 0 1 20", "wait 1.1", "ram 0 1 20", "wait 1.1", "ram 0 1 20");
        Assert.False(Car(1).alive);
        CarHP holder = cars.Single(car => car.carHP.IsHaveBomb).carHP;
        Assert.True(holder.alive);

        // If the player got the bomb, it is passed to bot 7 so the player can ram the holder.
        if (!holder.isBot)
        {
            holder.TransferBomb(Car(7));
            holder = Car(7);
        }
        // Every other bot is drowned, which leaves the holder as the only car besides the player.
        for (int bot = 2; bot < 8; bot++)
        {
            if (Car(bot) != holder)
            {
                Run("drown " + bot);
            }
        }
        int number = cars.FindIndex(car => car.carHP == holder);
        // Killing the last bot, which holds the bomb, must not pass the bomb to the player.
        Run("ram 0 " + number + " 20", "wait 1.1", "ram 0 " + number + " 20", "wait 1.1", "ram 0 " + number + " 20");
        Assert.False(holder.alive);
        Assert.False(Car(0).IsHaveBomb);
    }

    [Fact]
    public void RewardsOpenLevelsPayLossesAndEndTheCareer()
    {
        // With level 3 already open, winning level 0 leaves the highest level at 3.
        PlayerData.currentHigeLevel = 3;
        PlayerData.instance.SaveData();
        StartLevel("Career", 0);
        Run("tap KillAll", "wait 2");
        Assert.Equal(3, PlayerData.currentHigeLevel);

        // Losing a random match by drowning pays 50. Total gold is the start, plus 500 from the
        // win before, plus that 50.
        Run("tap Menu", "wait 0.1", "tap Random", "wait 0.1", "ok", "drown 0", "wait 2");
        Assert.Contains("text Canvas/LoseMenu/Reward/RewardText: 50", Run("screen"));
        Assert.Equal(3000 + 500 + 50, PlayerData.Gold);

        // Level 19 is opened and then won. Next after it leads back to the Menu scene instead of
        // another level.
        PlayerData.currentHigeLevel = 19;
        PlayerData.instance.SaveData();
        Run("tap Menu", "wait 0.1");
        StartLevel("Career", 19);
        Run("tap KillAll", "wait 2", "tap Next", "wait 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Map1ListsEveryLevelForTheDeck()
    {
        PlayerData.currentHigeLevel = 1;
        PlayerData.instance.SaveData();
        Run("tap Map1");
        // Map1 lists 20 level buttons for pack 1, numbered 0 to 19. With highest level 1, two of
        // them are interactable.
        LevelButton[] levels = Object.FindObjectsOfType<LevelButton>();
        Assert.Equal(20, levels.Length);
        Assert.All(levels, level => Assert.Equal(1, level.pack));
        Assert.Equal(Enumerable.Range(0, 20), levels.Select(level => level.mission));
        Assert.Equal(2, levels.Count(level => level.GetComponent<UnityEngine.UI.Button>().interactable));
        // Starting level 1 of this map loads Deck and stores mission level 1.
        Run("tap Level 1", "tap Start");
        Assert.Equal("Deck", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerData.missionLevel);
    }
}
