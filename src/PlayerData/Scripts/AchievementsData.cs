/*
 * Serializable record of one achievement's progress count, target, reward and claim flags.
 */
using UnityEngine;

[System.Serializable]
public class AchievementsData
{
    public int reward;
    public bool gotReward;
    public bool itsGot;
    public AchiveEnum achiveEnum;
    public string name;
    public int count;
    public int toDo;
}
