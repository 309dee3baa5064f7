/*
 * Coordinates one match: Start publishes this component as the static instance and loads player
 * data, and carList holds each car's record. Index 0 gets no enemy slider and is skipped by
 * KillAllbots, and each later entry i maps to slider i-1. RemoveFromList starts Win when a bot's
 * removal leaves one entry, and Lose when the removed car is not a bot. Both wait 1.5 real
 * seconds, freeze time and show a result menu.
 */
using Assets.Scripts.Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.Scripts.Game.Mode;

public class GameManager : MonoBehaviour
{
    public ManagerMode ManagerMode;
    public StoryManager storyManager;
    public AudioManagerMenu audioManagerMenu;

    public Action PlayerWinAction;
    public Action PlayerLoseAction;

    /// <summary>
    /// Assigned in Start, so other scripts cannot rely on it before this component's Start has run.
    /// </summary>
    public static GameManager instance;

    PlayerData playerData;
    public GameObject CarElementsHolder;

    public SpawnManager spawnManagerScript;
    public TackManager tackManager;
    public Transform playerTransform;

    public GameObject RssCanvas;
    public GameObject pauseMenu;
    public WinLoseGUI winMenu;
    public WinLoseGUI loseMenu;
    public GameObject pauseButton;
    public GameObject LoardingImage;
    public GameObject commonCarGUI;

    public RCCCarCamera RCCcam;
    public GameObject RCCcamGO;

    public int min_maxSpeed;
    public int max_maxSpeed;
    public int min_Tongle;
    public int max_Tongle;

    public int min_DownForse;
    public int max_DownForse;
    public int min_Brake;
    public int max_Brake;
    public int min_Angle;
    public int max_Angle;

    public float damageMulnipl;

    public List<CarInList> carList = new List<CarInList>();

    public SliderUI[] enemiSlidersUI;

    public string[] nameStrings;

    public ElementsManagaer elementManagerScript;
    public Slider playerHPBar;
    public Text winText;

    public void Sceneloader(int sceanID)
    {
        LoardingImage.SetActive(true);
    }

    public void SetPlayerHPBar(int maxHP, int curretHP)
    {
        playerHPBar.maxValue = maxHP;
        playerHPBar.value = curretHP;
    }

    private void Start()
    {
        instance = this;
        playerData = PlayerData.instance;
        playerData.LoadData();
        GMHZ_Show.Instance.ShowNow();
        tackManager.Init();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void UpAggro(CarInList carinList)
    {
        // IndexOf compares references here, so a record that is not in the list gives -1 and the
        // indexer throws.
        carList[carList.IndexOf(carinList)].aggro++;
    }

    public void RemoveFromList(bool isBot, CarInList carinList, CauseOfDeath causeOfDeath)
    {
        if (isBot)
        {
            carList.Remove(carinList);
            if (carList.Count == 1)
            {
                StartCoroutine(Win());
                Debug.Log("win");
            }
        }
        else
        {
            // The player's record is not removed from carList on this path.
            Lose(causeOfDeath);
            Debug.Log("lose");
        }
    }

    public void Lose(CauseOfDeath causeOfDeath)
    {
        StartCoroutine(LoseCorout(causeOfDeath));
    }

    IEnumerator LoseCorout(CauseOfDeath causeOfDeath)
    {
        commonCarGUI.SetActive(false);
        // The delay uses real time, so timeScale does not affect it, and time is frozen only after
        // the story text is set.
        yield return new WaitForSecondsRealtime(1.5f);
        LoseSwich(causeOfDeath);
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        // Mission types other than random and carrer show no lose menu.
        switch (PlayerData.instance.missionType)
        {
            case MissionType.random:
                loseMenu.DisplayLose(tackManager.GetRewardLose());
                break;
            case MissionType.carrer:
                loseMenu.Display();
                break;
            default:
                break;
        }
    }

    void LoseSwich(CauseOfDeath causeOfDeath)
    {
        switch (causeOfDeath)
        {
            case CauseOfDeath.enemy:
                storyManager.CreateStory("Put your prize money to use - buy some upgrades for more victories!", false);
                break;

            case CauseOfDeath.drowning:
                storyManager.CreateStory("You sunk!", false);
                break;
            case CauseOfDeath.bomb:
                storyManager.CreateStory("Blown up!", false);
                break;
            default:
                break;
        }
    }

    IEnumerator Win()
    {
        yield return new WaitForSecondsRealtime(1.5f);
        storyManager.WinOnDeck();
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        winMenu.Display(tackManager.GetReward());
        WinSwich();
        // The rating prompt appears only after wins on mission levels 1, 3 and 5.
        if (PlayerData.missionLevel == 1 || PlayerData.missionLevel == 3 || PlayerData.missionLevel == 5)
        {
            AppAdvisory.VSRATE.RateUsManager.ShowRateUsMessage();
        }
    }

    void WinSwich()
    {
    }

    public void NextMission()
    {
        tackManager.NextLevel();
        GMHZ_Show.Instance.ShowNow();
    }

    public void KillAllbots()
    {
        // Stops before index 0, so that entry is never damaged. Walking backwards keeps the
        // unvisited lower indices valid if entries are removed during the loop.
        for (int i = carList.Count - 1; i > 0; i--)
        {
            carList[i].carHP.TakeDamage(9999999, DitalsHolder.Storona.Front, CauseOfDeath.enemy);
        }
    }

    public void ChengeSliderValiue(int id, int value)
    {
        // id is the slot number SetUpSliders stored in the car's idSlider, and a value of 0 or
        // below hides the slot.
        enemiSlidersUI[id].slider.value = value;

        if (value <= 0)
        {
            enemiSlidersUI[id].SliderGO.SetActive(false);
        }
    }

    public void SetUpSliders()
    {
        // The int overload excludes its upper bound, so with 5 names the start is 0 to 3. It is
        // incremented before first use, giving a first name at index 1 to 4, and wraps to 0 after
        // the last.
        int nowid = UnityEngine.Random.RandomRange(0, nameStrings.Length - 1);
        // Seven slots are filled regardless of list size, so enemiSlidersUI needs at least seven
        // entries.
        for (int i = 0; i < 7; i++)
        {
            // Slot i shows carList[i + 1], so with 4 cars, slots 0 to 2 are filled and 3 to 6 are
            // hidden.
            if (i < carList.Count - 1)
            {
                carList[i + 1].carHP.idSlider = i;

                enemiSlidersUI[i].SliderGO.SetActive(true);
                enemiSlidersUI[i].slider.maxValue = carList[i + 1].carHP.maxHP;
                enemiSlidersUI[i].slider.value = carList[i + 1].carHP.curretHP;
                nowid++;
                if (nowid > nameStrings.Length - 1)
                {
                    nowid = 0;
                }
                carList[i + 1].name = nameStrings[nowid];
                enemiSlidersUI[i].name.text = nameStrings[nowid];
                carList[i + 1].carHP.SetName(nameStrings[nowid]);
            }
            else
            {
                enemiSlidersUI[i].SliderGO.SetActive(false);
            }
        }
    }
}
