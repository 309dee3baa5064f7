/*
 * Drives the main menu. It switches between the main and garage cameras, opens the garage, sets
 * career or random missions in PlayerData, and loads the level scene chosen by missionPack. The
 * car class and map pickers update the matching images and labels from fixed sprite slots. The
 * instance property looks up the scene's MenuManager on first use and caches it, so other scripts
 * such as GarageManager can reach it without a reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    private static MenuManager _instance = null;
    public static MenuManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuManager>();
            }
            return _instance;
        }
    }

    
    public GameObject mainCamera;
    public GameObject garageCamera;

    
    public AudioManagerMenu audioManagerMenu;
    public LevelPackMenu levelPackMenu;
    public GarageManager garageManager;
    public GameObject LoadingImage;

    public void OnGarageCam(bool toGarage)
    {
        mainCamera.SetActive(!toGarage);
        garageCamera.SetActive(toGarage);

    }


    public void ActivateGarage(bool StartMission)
    {       
        OnGarageCam(true);        
        garageManager.ShowGarage(StartMission);
    }

    public void Loadlevel()
    {
        LoadingImage.SetActive(true);
        Debug.Log(PlayerData.missionPack);
        // Sets the time scale back to 1 so the loaded scene does not start with time slowed or
        // stopped.
        Time.timeScale = 1;
        // Pack 0 loads Port, and every other pack value loads Deck.
        if (PlayerData.missionPack == 0)
        {
            SceneManager.LoadScene("Port");
        }
        else
        {
            SceneManager.LoadScene("Deck");
        }
    }

    public void RandomMission()
    {
        PlayerData.instance.missionType = MissionType.random;
        // RandomRange(0, 1.5f) gives a float from 0 to 1.5 and the cast truncates it. Values below
        // 1 become pack 0 and the rest become pack 1, so about two thirds of random missions load
        // Port and one third load Deck.
        PlayerData.missionPack = (int)Random.RandomRange(0, 1.5f);
        // The car is chosen before SaveData so the random car is saved together with the mission
        // type and pack.
        SetRandCar();
        PlayerData.instance.SaveData();
        Loadlevel();
    }
    void SetRandCar()
    {
        PlayerData.carInformation.ClearCurrent();
        PlayerData.carInformation.SetRandomCar();
    }

    /// <summary>
    /// Only sets the random mission type and saves; the pack and car stay as they were.
    /// </summary>
    public void SetSoloMissions()
    {
        PlayerData.instance.missionType = MissionType.random;
        PlayerData.instance.SaveData();
    }

    public CarClass curretCarClassSelekt;
    public Sprite[] carSprites;
    public Image carImageinMaps;
    public Image carimageInLevels;
    public Text CarNameInLevels;
    public Text CarnameInMaps;

    /// <summary>
    /// Indexes 0 to 2 each set a car class, a sprite slot and one label for both the maps and
    /// levels screens, so carSprites needs at least three entries. For example, 2 sets
    /// CarClass.tracks and shows "Derby Trucks". Any other value changes nothing.
    /// </summary>
    public void SetCarType(int curretCarClassSelektInt)
    {

        switch (curretCarClassSelektInt)
        {
            case 0:
                {
                    curretCarClassSelekt = CarClass.derbu;
                    carImageinMaps.sprite = carSprites[0];
                    carimageInLevels.sprite = carSprites[0];
                    CarNameInLevels.text = "Thrasher Truck";
                    CarnameInMaps.text = "Thrasher Truck";
                    break;
                }
            case 1:
                {
                    curretCarClassSelekt = CarClass.monsterTrack;
                    carImageinMaps.sprite = carSprites[1];
                    carimageInLevels.sprite = carSprites[1];
                    CarNameInLevels.text = "Monster Trucks";
                    CarnameInMaps.text = "Monster Trucks";
                    break;
                }
            case 2:
                {
                    curretCarClassSelekt = CarClass.tracks;
                    carImageinMaps.sprite = carSprites[2];
                    carimageInLevels.sprite = carSprites[2];
                    CarNameInLevels.text = "Derby Trucks";
                    CarnameInMaps.text = "Derby Trucks";
                    break;
                }
        }
    }

    public Image mapInLevelsImage;
    public Sprite map0;
    public Sprite map1;
    public Text MapNameInLevels;

    /// <summary>
    /// Only 0 and 1 are handled; any other value leaves the map image and name unchanged.
    /// </summary>
    public void SelectMap(int n)
    {
        switch (n)
        {
            case 0:
                mapInLevelsImage.sprite = map0;
                MapNameInLevels.text = "Coliseum Arena";
                break;
            case 1:
                mapInLevelsImage.sprite = map1;
                MapNameInLevels.text = "USS “Battlefield“";
                break;
        }
    }
}
