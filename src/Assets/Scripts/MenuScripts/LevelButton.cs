/*
 * Stores the clicked button's mission and pack in PlayerData, sets the mission type to career and
 * saves, without loading a scene.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public int mission;
    public int pack;
    public void CkickLevelButton()
    {
        PlayerData.missionLevel = mission;
        PlayerData.missionPack = pack;
        PlayerData.instance.missionType = MissionType.carrer;
        PlayerData.instance.SaveData();
    }
}
