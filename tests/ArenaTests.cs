using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ArenaTests : GameTest
{
    [Fact]
    public void MatchStartSpawnsTheCarAndSevenBotsWithTheLevelsSetup()
    {
        PlayerData.currentHigeLevel = 2;
        PlayerData.instance.SaveData();
        Run("tap Garage", "tap Tune", "tap Stat 2", "tap Up");
        string screen = Run("tap Career", "tap Level 2", "tap Start", "wait 1");
        Assert.Contains("text Helper(Clone)/Message: One of combatants has a BOMB", screen);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(8, cars.Count);
        Assert.Equal(GameManager.instance.spawnManagerScript.spawnPoints[0].position, Car(0).transform.position);
        Assert.Equal(1030, Car(0).maxHP);
        Assert.Equal(1000 + 350 + 150 + 30, Car(1).maxHP);
        Assert.True(Car(1).ditalsHolder.frontBumper[0].activeSelf);
        Assert.False(Car(0).ditalsHolder.frontBumper[0].activeSelf);
        Assert.Contains("slider Canvas/CarGUI/Enemy#0: 1530/1530", screen);
        Assert.Contains("label Bot(Clone)/Name: " + cars[1].name, screen);
        Assert.Equal(Car(0).transform, GameManager.instance.RCCcam.playerCar);
        Run("ok");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RammingDamagesByHitPowerAndRaisesTheAlarm()
    {
        StartLevel("Career", 0);
        string screen = Run("ram 0 1 20");
        Assert.Equal(656, Car(1).curretHP);
        Assert.Contains("slider Canvas/CarGUI/Enemy#0: 656/1000", screen);
        Assert.Contains("image Canvas/Alarm", screen);
        Assert.Contains(GameManager.instance.storyManager.alarmText.text, GameManager.instance.storyManager.firstStrikeStrings);
        Assert.Equal(0.656f, Car(1).onSceneSlider.transform.localScale.x, 3);
        Assert.Equal(3, GameManager.instance.elementManagerScript.elementMass.Count(element => element.activeSelf));
        Assert.Equal(2, cars[0].aggro);
    }

    [Fact]
    public void BotsPickATargetRamAndDriveAway()
    {
        StartLevel("Career", 0);
        Assert.DoesNotContain("target", Run("cars"));
        string list = Run("wait 5", "cars");
        Assert.Equal(7, list.Split('\n').Count(line => line.Contains(" target ")));
        Run("ram 1 0 20");
        Assert.Equal(904, Car(0).curretHP);
        Assert.Equal(-8f, Car(1).carAttakScript.RCCAI.target.y);
    }

    [Fact]
    public void TheBombBlowsUpItsCarrierAndMovesOn()
    {
        StartLevel("Career", 0);
        Bomb bomb = GameManager.instance.ManagerMode.BombMode.CurrentBomb;
        CarHP carrier = cars.Single(car => car.carHP.IsHaveBomb).carHP;
        Assert.Equal(carrier.transform, bomb.transform.parent);
        Assert.Equal(carrier.isBot ? " " : "10", bomb.timerText.text);
        Run("wait 11.5");
        Assert.False(carrier.alive);
        Assert.True(bomb.GetComponentInChildren<ParticleSystem>().isPlaying);
        CarHP next = cars.Single(car => car.carHP.IsHaveBomb).carHP;
        Assert.True(next.alive);
        Assert.Equal(next.transform, bomb.transform.parent);
    }

    [Fact]
    public void APlaneTakesOffWrecksWhatItTouchesAndTheNextComesLater()
    {
        StartLevel("Map1", 0);
        Assert.Equal("Deck", SceneManager.GetActiveScene().name);
        Run("wait 29");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Airplane>());
        string screen = Run("wait 14");
        Assert.Contains("text Canvas/Alarm/Text: Watch out for take off!", screen);
        Run("plane 3");
        Assert.False(Car(3).alive);
        Assert.True(Car(4).alive);
        Run("wait 10");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Airplane>());
        Run("wait 70");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Airplane>());
        UnityEngine.Object.FindObjectOfType<Airplane>().transform.eulerAngles = new Vector3(0, -90, 0);
        Run("wait 15");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Airplane>());
    }

    [Fact]
    public void ACarInTheWaterDiesAndThePlayerLoses()
    {
        StartLevel("Career", 0);
        string screen = Run("drown 1");
        Assert.False(Car(1).alive);
        Assert.Contains("- slider Canvas/CarGUI/Enemy#0", screen);
        screen = Run("drown 0", "wait 2");
        Assert.True(GameManager.instance.loseMenu.gameObject.activeSelf);
        Assert.Contains("text Helper(Clone)/Message: You sunk!", screen);
    }

    [Fact]
    public void TheLastOneStandingWinsTheReward()
    {
        StartLevel("Career", 0);
        Run("drown 1", "drown 2", "drown 3", "drown 4", "drown 5", "drown 6");
        Assert.False(GameManager.instance.winMenu.gameObject.activeSelf);
        string screen = Run("drown 7", "wait 2");
        Assert.Contains("text Canvas/WinMenu/Reward/RewardText: 500", screen);
        Assert.Equal(3500, PlayerData.Gold);
        Assert.Equal(1, PlayerData.currentHigeLevel);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void LosingToTheBotsShowsTheTipAndTheLoseMenu()
    {
        StartLevel("Career", 0);
        for (int round = 0; round < 2; round++)
        {
            for (int bot = 1; bot <= 6; bot++)
            {
                Run("ram " + bot + " 0 20");
            }
            Run("wait 1.1");
        }
        Assert.False(Car(0).alive);
        string screen = Run("wait 2");
        Assert.Contains("text Helper(Clone)/Message: Put your prize money to use", screen);
        Assert.True(GameManager.instance.loseMenu.gameObject.activeSelf);
        Assert.False(GameManager.instance.loseMenu.rewardPanel.activeSelf);
        Assert.Equal(3000, PlayerData.Gold);
    }

    [Fact]
    public void AfterTheMatchNextRestartAgainAndMenu()
    {
        StartLevel("Career", 0);
        Run("tap KillAll", "wait 2", "tap Next", "ok");
        Assert.Equal("Deck", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerData.missionLevel);
        Assert.Same(GameManager.instance.tackManager.carrerlevels[1], GameManager.instance.tackManager.CurrentLevel);
        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        Console.SetError(log);
        Run("tap KillAll", "wait 2");
        Console.SetError(error);
        Assert.Contains("Rate us", log.ToString());
        Run("tap Restart");
        Assert.Equal(1, PlayerData.missionLevel);
        Run("drown 0", "wait 2", "tap Again");
        Assert.Equal("Deck", SceneManager.GetActiveScene().name);
        Assert.True(GameManager.instance.carList[0].carHP.alive);
        Run("tap KillAll", "wait 2", "tap Menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseStopsTime()
    {
        StartLevel("Career", 0);
        Run("tap Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameManager.instance.pauseMenu.activeSelf);
        Run("tap Resume");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void KillAllWrecksEveryBot()
    {
        StartLevel("Career", 0);
        Run("tap KillAll");
        Assert.All(cars.Skip(1), car => Assert.False(car.carHP.alive));
        Assert.True(Car(0).alive);
        Assert.Single(GameManager.instance.carList);
    }

    [Fact]
    public void CarHelpersDampVelocityAndTurnNamesToTheCamera()
    {
        StartLevel("Career", 0);
        Rigidbody body = Car(0).GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 0.4f);
        Run("wait 1");
        Assert.InRange(body.velocity.magnitude, 0.36f, 0.399f);
        body.velocity = new Vector3(0, 0, 20);
        Run("wait 0.1");
        Assert.InRange(body.velocity.magnitude, 0f, 0.4f);
        GameManager.instance.RCCcamGO.transform.forward = new Vector3(1, 0, 0);
        Run("wait 0.3");
        Assert.Equal(1f, Car(1).nameText.transform.forward.x, 3);
    }
}
