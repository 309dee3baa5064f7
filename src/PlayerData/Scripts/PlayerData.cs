/*
 * Holds the player's progress in static fields shared across scenes and stores it in two places:
 * gold in PlayerPrefs and everything else in a JSON file under the persistent data path. The first
 * instance survives scene loads, loads the car and achievement assets from Resources, then
 * restores saved data, or writes defaults when no gold key exists. Other menus call SaveData after
 * each purchase or selection.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

[System.Serializable]
public class StorySave
{
    public bool firstInGame;
    public bool port;
    public bool deck;
    public bool buyMonsterTrack;
    public bool buyTrack;
}

public class PlayerData : MonoBehaviour
{
    private static int gold;
    /// <summary>
    /// The Gold setter raises this on every assignment. Direct writes to the gold field, as loading
    /// does, raise nothing.
    /// </summary>
    static public Action OnGoldChanged;

    public static int Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
            if (OnGoldChanged != null)
            {
                OnGoldChanged();
            }
        }
    }



    public static PlayerData instance;

    /// <summary>
    /// Appended to Application.persistentDataPath; the leading slash supplies the separator.
    /// </summary>
    private string savePath = "/playerDatav0_1.dat";

		
	public static CarInformation carInformation;
	public static AchievementsDataConteiner achievementsDataConteiner;

	public static int steeringType;
    public static bool menuSteeringChoose;

    public static int missionLevel;
    public static int missionPack;

    public static int currentHigeLevel;
    public static int randMissionHigeLevel;
    public MissionType missionType;

    public static int higeLevel = 19;

    public static StorySave storySave;

    /// <summary>
    /// Any later copy destroys itself, so the statics are loaded only once.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            
            carInformation = Resources.Load<CarInformation>("Data/CarInfo");
            achievementsDataConteiner = Resources.Load<AchievementsDataConteiner>("Data/AchievementsDataConteiner");
            storySave = new StorySave();
            LoadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void LoadData()
    {
        // The gold key marks an existing save. Without it the JSON file is not read and defaults
        // are written.
        if (PlayerPrefs.HasKey("GoldCurrent"))
        {
            gold = PlayerPrefs.GetInt("GoldCurrent");
            LoadJsonFile();
        }
        else
        {
            LoadDefault();
        }
    }

    private void LoadDefault()
    {
        // Debug builds start with extra gold and with levels up to 19 unlocked.
        gold = Debug.isDebugBuild ? 100500000 : 3000;
        currentHigeLevel = Debug.isDebugBuild ? 19 : 0;
        higeLevel = 19;
        missionType = MissionType.carrer;
        menuSteeringChoose = false;
        Initialize();
        SaveData();
    }


    public void SaveData()
    {
        PlayerPrefs.SetInt("GoldCurrent", gold);
        PlayerPrefs.Save();
        SaveToJsonFile();
    }

    /// <summary>
    /// Quitting also saves, so changes not yet saved are written on exit.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveData();
    }


    public void SetSteeringType(int type)
    {
        steeringType = type;
        instance.SaveData();
    }

    /// <summary>
    /// Also runnable from the component's context menu in the Unity editor.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        // LoadDefault already calls Initialize and SaveData, so the store is rewritten with
        // defaults right away.
        carInformation.Clear();
        LoadDefault();
        Initialize();
    }

    private void SaveToJsonFile()
    {
        // Gold is not part of this file. currentCar is always written as derby1 and is not read
        // back by LoadJsonFile.
        GameData gameData = new GameData
        {
			steeringType = steeringType,
			missionLevel = missionLevel,
            missionPack = missionPack,
			higeLevel = higeLevel,
            currentHigeLevel = currentHigeLevel,
            missionType = missionType,
            storySave = storySave,
            menuSteeringChoose = menuSteeringChoose,
            carsPack = carInformation.carInfoPack.ToArray(),
			achievementsData = achievementsDataConteiner.achievementsData.ToArray(),
            currentCar = CarType.derby1
		};
        File.WriteAllText(Application.persistentDataPath + savePath, JsonUtility.ToJson(gameData));
    }

    private void LoadJsonFile()
    {
        GameData gameData = null;
        if (File.Exists(Application.persistentDataPath + savePath))
        {
            try
            {
                gameData = JsonUtility.FromJson<GameData>(File.ReadAllText(Application.persistentDataPath + savePath));
            }
            catch (ArgumentException)
            {
                // A file JsonUtility cannot parse leaves gameData null, so it is handled like a
                // missing file.
                gameData = null;
            }
        }

        if (gameData != null)
        {
            currentHigeLevel = gameData.currentHigeLevel;
            higeLevel = gameData.higeLevel;
            steeringType = gameData.steeringType;
            missionLevel = gameData.missionLevel;
            missionPack = gameData.missionPack;
            storySave = gameData.storySave;
            menuSteeringChoose = gameData.menuSteeringChoose;
            // Replaces the pack list on the shared asset with a new list built from the saved
            // array.
            carInformation.carInfoPack = new List<CarPackInfo>(gameData.carsPack);
            missionType = gameData.missionType;
			achievementsDataConteiner.achievementsData = new List<AchievementsData>(gameData.achievementsData);
        }
        else
        {
            // With no usable file, the current in-memory data is written out, which creates the
            // file for the next load.
            Initialize();
            SaveToJsonFile();
        }
    }

    private void Initialize()
    {
     
    }
}
