/*
 * Stores car data in a ScriptableObject as packs grouped by CarClass, each car holding price,
 * ownership, a current flag, body kits and five upgrade levels. The current car is found in two
 * steps: first the first pack with curretClass set, then the first car in it with current set.
 * Clear and ClearCurrent reset flags across all packs, and SetRandomCar sets them again for one
 * owned car.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[CreateAssetMenu(fileName = "CarInfo", menuName = "Data/CarInfo")]
public class CarInformation : ScriptableObject
{
    public List<CarPackInfo> carInfoPack;

    /// <summary>
    /// Finds the pack for carClass, then a car of that type in it; with no matching pack, reading
    /// carInfo from null throws.
    /// </summary>
    public CarInfo GetCarOfType(CarType type, CarClass carClass)
    {
        return carInfoPack.FirstOrDefault(car=>car.carClass == carClass).carInfo.FirstOrDefault(car => car.type == type);
    }

    public CarPackInfo GetCarPack(CarClass carClass)
    {
        return carInfoPack.FirstOrDefault(car => car.carClass == carClass);
    }

    /// <summary>
    /// Needs a pack flagged curretClass; current flags in other packs are not read.
    /// </summary>
    public CarInfo currentCar 
    {
        get
        {
            return carInfoPack.FirstOrDefault(car=>car.curretClass == true).carInfo.FirstOrDefault(car => car.current == true);
        }
    }
    
    /// <summary>
    /// For example, 1 when the second car in that pack is current.
    /// </summary>
    public int currentCarInt
    {
        get
        {
            return carInfoPack.FirstOrDefault(car=>car.curretClass == true).carInfo.IndexOf(currentCar);
        }
    }

    public CarClass curCarClass
    {
        get
        {
            return carInfoPack.FirstOrDefault(car=>car.curretClass == true).carClass;
        }
    }

    /// <summary>
    /// Resets each pack; their curretClass flags are left unchanged.
    /// </summary>
    public void Clear()
    {
        foreach (var pack in carInfoPack)
        {
            pack.Clear();
        }
    }

    /// <summary>
    /// Leaves currentCar with nothing to find until a car is picked again.
    /// </summary>
    public void ClearCurrent()
    {
        foreach (var pack in carInfoPack)
        {
            pack.curretClass = false;

            for (int i = 0; i < pack.carInfo.Count; i++)
            {
                pack.carInfo[i].current = false;
            }
        }
    }

    /// <summary>
    /// Sets flags without clearing old ones, so call ClearCurrent first to end up with a single
    /// current car.
    /// </summary>
    public void SetRandomCar()
    {
        bool res = false;

        while (res == false)
        {
            foreach (var pack in carInfoPack)
            {
                for (var i = 0; i < pack.carInfo.Count; i++)
                {
                    // The int RandomRange yields 0 to 99, so each bought car wins on 81 to 99, 19
                    // chances in 100; once res is set, later cars are skipped.
                    if (pack.carInfo[i].Bougth && res == false && UnityEngine.Random.RandomRange(0, 100) > 80)
                    {
                        res = true;
                        pack.carInfo[i].current = true;
                        pack.curretClass = true;
                    }
                }
            }
        }
    }
}

[Serializable]
public class CarPackInfo
{
    public CarClass carClass;
    public List<CarInfo> carInfo;
    public bool curretClass;

    /// <summary>
    /// Restores starting state: nothing bought or current, upgrades and body kits at 0, then the
    /// first derbu car owned and this pack's first car current.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < carInfo.Count; i++)
        {
            carInfo[i].Bougth = false;
            carInfo[i].current = false;
            // Expects Upgrades to hold at least five entries, as CarInfo creates.
            for (int j = 0; j < 5; j++)
            {
                carInfo[i].Upgrades[j] = 0;
            }

            carInfo[i].bodyKits.front = 0;
            carInfo[i].bodyKits.button = 0;
            carInfo[i].bodyKits.porogi = 0;
        }

        // Runs only for index 0, so one starter car is owned.
        for (int i = 0; i < 1; i++)
        {
            if (carClass == CarClass.derbu)
            {
                carInfo[i].Bougth = true;
            }
        }

        carInfo[0].current = true;
    }

    public CarInfo GetCarOfType(CarType type)
    {
        return carInfo.FirstOrDefault(car => car.type == type);
    }

    public CarInfo currentCar
    {
        get
        {
            return carInfo.FirstOrDefault(car => car.current == true);
        }
    }

    public void ClearCurrent()
    {
        for (int i = 0; i < carInfo.Count; i++)
        {
            carInfo[i].current = false;
        }
    }
}

[Serializable]
public class CarInfo
{
    public string name;

    public CarType type;

    public CarNameEbobo carNameEbobo;

    [SerializeField] private int priсe;
    public bool current;
    [SerializeField] private bool bought;
    [SerializeField] public BodyKits bodyKits;

    public float[] originalSats;

    [SerializeField] private int[] upgrades = new int[5];

    public int Price
    {
        get { return priсe; }
        set { priсe = value; }
    }

    public bool Bougth
    {
        get { return bought; }
        set { bought = value; }
    }

    public int[] Upgrades
    {
        get { return upgrades; }
        set { upgrades = value; }
    }
}

[Serializable]
public class BodyKits
{
    public int front;
    public int button;
    public int porogi;
}

[CreateAssetMenu(fileName = "LeveLPackInformation", menuName = "Data/LeveLPackInformation")]
public class LevelPackInformation : ScriptableObject
{
    public List<LevelPackInfo> levelPackInfo;

    /// <summary>
    /// A PlayerData.missionPack outside the list throws ArgumentOutOfRangeException.
    /// </summary>
    public LevelPackInfo CurrentLevelPackInfo
    {
        get { return levelPackInfo[PlayerData.missionPack]; }
    }
}

[Serializable]
public class LevelPackInfo
{
    public string SceneName;
}

[Serializable]
public enum CarType
{
    derby1,
    derby2,
    derby3,
    derby4,
    derby5,
    derby6,
    derby7,
    monster1,
    monster2,
    monster3,
    monster4,
    monster5,
    monster6,
    truck1,
    truck2
}

/// <summary>
/// Same members in the same order as CarType, so matching members share values.
/// </summary>
[Serializable]
public enum CarNameEbobo
{
    derby1,
    derby2,
    derby3,
    derby4,
    derby5,
    derby6,
    derby7,
    monster1,
    monster2,
    monster3,
    monster4,
    monster5,
    monster6,
    truck1,
    truck2,
}

[Serializable]
public enum CarClass
{
    derbu                   = 0, 
    monsterTrack            = 1,
    tracks                  = 2     
}
