/// <summary>
/// Serializable snapshot of the saved game state: the current car, the steering choice, the mission
/// level, pack and type, level progress, car and level pack info, and story and achievement
/// records.
/// </summary>
[System.Serializable]
public class GameData
{
    public CarType currentCar;

    public int steeringType;
    public bool menuSteeringChoose;

    public bool isLoadedFromGame;

    public int missionLevel;

    public int missionPack;

    public int higeLevel;
    public int currentHigeLevel;

    public CarPackInfo[] carsPack;
    public MissionType missionType;
    public LevelPackInfo[] levelPackInfo;
    public StorySave storySave;
    public AchievementsData[] achievementsData;
}
