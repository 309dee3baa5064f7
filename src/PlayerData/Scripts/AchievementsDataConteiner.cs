/*
 * Project asset, created from the Data/AchievementsDataConteiner menu, that holds the list of
 * achievement records.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "AchievementsDataConteiner", menuName = "Data/AchievementsDataConteiner")]
public class AchievementsDataConteiner : ScriptableObject
{
    public List<AchievementsData> achievementsData;
    void Start() { }

    void Update() { }
}
