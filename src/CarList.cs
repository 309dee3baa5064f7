/*
 * Holds one car's record in the match list: its object, health component, aggro count, class, type
 * and display name.
 */
using UnityEngine;

[System.Serializable]
public class CarInList
{
    public CarHP carHP;
    public GameObject GO;
    public float aggro;
    public CarClass carClass;
    public CarType carType;
    /// <summary>
    /// Left unset by both constructors.
    /// </summary>
    public string name;
    public CarInList(GameObject GO, CarHP carHP, float aggro, bool isBot, CarClass carClass, CarType carType)
    {
        this.GO = GO;
        this.carHP = carHP;
        this.aggro = aggro;
        this.carClass = carClass;
        this.carType = carType;
    }
    public CarInList()
    {
    }
}
