/*
 * Sets up a match and handles rewards and career progression. Init can force a test mission type,
 * then spawns the player and enemies and picks level settings from the random or career table by
 * saved index. It runs SetStats only after CurrentLevel is chosen, and then starts the configured
 * mode. GetReward and GetRewardLose add gold and save. NextLevel advances the career level,
 * alternates between the Deck and Port scenes, or returns to the menu at the last level.
 */
using Assets.Scripts.Game.Mode;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Per-level settings edited in the inspector; GetReward pays reward, while GetRewardLose computes
/// its amount instead of reading loseReward.
/// </summary>
[System.Serializable]
public class LevelSetup
{
    public int upgradesLevel;
    public int bodyKitsLevel;
    public int reward;
    public int loseReward;
}

namespace Assets.Scripts.Game
{
    public class TackManager : MonoBehaviour
    {
        public LevelSetup[] carrerlevels;
        public LevelSetup[] randomlevels;
        public LevelSetup CurrentLevel;

        public ModeType CurrentModeMap;

        private GameManager gameManager;

        public bool isTest;

        public MissionType isTestType;

        public void Init()
        {
            if (isTest)
            {
                PlayerData.instance.missionType = isTestType;
            }

            gameManager = GameManager.instance;
            gameManager.spawnManagerScript.SpawnPlayer();
            gameManager.spawnManagerScript.SpawnEnemy();
            

            switch (PlayerData.instance.missionType)
            {
                case MissionType.random:
                    // Neither index is range-checked, so the saved level must lie within the
                    // array's length.
                    CurrentLevel = randomlevels[PlayerData.randMissionHigeLevel];
                    break;
                case MissionType.carrer:
                    CurrentLevel = carrerlevels[PlayerData.missionLevel];
                    break;
                // Any other mission type leaves CurrentLevel as previously set.
                default:
                    break;
            }

            gameManager.spawnManagerScript.SetStats();

            gameManager.ManagerMode.Init(CurrentModeMap);

        }

        public int GetReward()
        {
            PlayerData.Gold += CurrentLevel.reward;
            // Unlocks the next career level only when the player has just beaten the highest
            // unlocked level and a higher one exists: current 2, mission 2, max 5 makes current 3.
            if (PlayerData.currentHigeLevel == PlayerData.missionLevel && PlayerData.currentHigeLevel < PlayerData.higeLevel)
            {
                PlayerData.currentHigeLevel++;
            }
            PlayerData.instance.SaveData();

            return CurrentLevel.reward;
        }

        public int GetRewardLose()
        {
            // The lose payout grows with the random-mission level: level 0 pays 50 and level 3
            // pays 200.
            PlayerData.Gold += (PlayerData.randMissionHigeLevel + 1) * 50;
            PlayerData.instance.SaveData();
            return (PlayerData.randMissionHigeLevel + 1) * 50;
        }

        public void NextLevel()
        {
            switch (PlayerData.instance.missionType)
            {
                case MissionType.random:
                    // Random missions have no next level here.
                    break;
                case MissionType.carrer:
                    Debug.Log(PlayerData.missionLevel);
                    Debug.Log(PlayerData.higeLevel);
                    Debug.Log(PlayerData.currentHigeLevel);

                    if (PlayerData.missionLevel < PlayerData.higeLevel)
                    {
                        // Same unlock check as in GetReward; if GetReward already ran,
                        // currentHigeLevel is past missionLevel and this does nothing.
                        if (PlayerData.currentHigeLevel == PlayerData.missionLevel && PlayerData.currentHigeLevel < PlayerData.higeLevel)
                        {
                            PlayerData.currentHigeLevel++;
                        }

                        PlayerData.missionLevel++;
                        GameManager.instance.LoardingImage.SetActive(true);
                        // timeScale carries over across scene loads, so it is reset to 1 before
                        // loading.
                        Time.timeScale = 1;
                        Debug.Log("NEXT" + PlayerData.missionPack);
                        // missionPack toggles between 0 and 1, so successive career levels
                        // alternate Deck and Port; it is saved before the load starts.
                        if(PlayerData.missionPack == 0)
                        {
                            PlayerData.missionPack = 1;
                            PlayerData.instance.SaveData();
                            SceneManager.LoadScene("Deck");
                        }
                        else
                        {
                            PlayerData.missionPack = 0;
                            PlayerData.instance.SaveData();
                            SceneManager.LoadScene("Port");
                        }
                    }
                    else if (PlayerData.missionLevel == PlayerData.higeLevel)
                    {
                        SceneManager.LoadScene("Menu");
                    }


                    break;
                default:
                    break;
            }
        }
    }
}
