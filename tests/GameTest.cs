/*
 * Gives each test its own temporary save folder through PERSISTENT_DATA_PATH, a fixed random seed
 * and zeroed player progress. Tests then drive the game with text commands through Commands, and
 * Run joins the outputs into one string to search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string save = Path.Combine(Path.GetTempPath(), "derby-tests", Guid.NewGuid().ToString("N"));
    protected Commands game;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", save);
        UnityEngine.Random.InitState(7);
        PlayerData.missionLevel = 0;
        PlayerData.missionPack = 0;
        PlayerData.steeringType = 0;
        PlayerData.currentHigeLevel = 0;
        Restart();
    }

    /// <summary>
    /// Resets the engine and builds a new Commands, so state is read back from the save folder;
    /// tests call it to check that progress was saved.
    /// </summary>
    protected void Restart()
    {
        Engine.Reset();
        game = new Commands();
    }

    protected string Run(params string[] lines)
    {
        string output = "";
        foreach (string line in lines)
        {
            output += game.Run(line);
        }
        return output;
    }

    protected string StartLevel(string map, int level)
    {
        // Picks the map and level, starts it, waits a tenth of a second and dismisses the first
        // prompt with ok.
        return Run("tap " + map, "tap Level " + level, "tap Start", "wait 0.1", "ok");
    }

    protected List<CarInList> cars
    {
        get { return game.cars; }
    }

    protected CarHP Car(int number)
    {
        return cars[number].carHP;
    }

    protected static GarageManager Garage
    {
        get { return MenuManager.instance.garageManager; }
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(save, true);
    }
}
