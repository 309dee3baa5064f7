/*
 * Builds and refreshes the grid of level buttons for a pack, unlocking levels 0 through
 * PlayerData.currentHigeLevel. CreateAndShowLevels rebuilds the buttons from the prefab and
 * records the pack in PlayerData.missionPack. ShowLevels only reapplies the lock state to the
 * existing buttons. Choosing a level hides this menu and opens the garage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelPackMenu : MonoBehaviour
{
    public List<GameObject> levelButtons;

    public GameObject levelButtonPrefab;
    public Transform levelButtonParent;

    public List<Sprite> levelCovers;

    public void LvlButtonClik()
    {
        gameObject.SetActive(false);
        MenuManager.instance.ActivateGarage(true);
    }

    public void CreateAndShowLevels(int packId)
    {
        gameObject.SetActive(true);
       

        // Old buttons are destroyed and the list is cleared, so reopening a pack does not stack
        // duplicates.
        foreach (var item in levelButtons)
        {
            Destroy(item);
        }
        levelButtons.Clear();

        // The bound is inclusive: with higeLevel 19 this creates 20 buttons, for missions 0 to 19.
        for (int i = 0; i <= PlayerData.higeLevel; i++)
        {
            GameObject levelButton = Instantiate(levelButtonPrefab, levelButtonParent);
            levelButton.GetComponent<LevelButton>().mission = i;
            levelButton.GetComponent<LevelButton>().pack = packId;
            levelButtons.Add(levelButton);
        }
       

        int maxLvl = PlayerData.currentHigeLevel;

        Debug.Log(maxLvl);

        // Every button is first locked and dimmed to half alpha, then the unlocked range is
        // restored, so levels above the limit stay locked.
        for (int i = 0; i <= levelButtons.Count - 1; i++)
        {
            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = true;
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            levelButtons[i].GetComponent<Button>().interactable = false;
        }


        Debug.Log(maxLvl);
        // currentHigeLevel must be below the button count. For example, currentHigeLevel 3 unlocks
        // buttons 0 to 3.
        for (int i = 0; i <= maxLvl; i++)
        {                         

            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = false;
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            levelButtons[i].GetComponent<Button>().interactable = true;



        }
        PlayerData.missionPack = packId;
    }
    /// <summary>
    /// Works on buttons built by an earlier CreateAndShowLevels call and leaves missionPack
    /// unchanged.
    /// </summary>
    public void ShowLevels()
    {
        gameObject.SetActive(true);



        int maxLvl = PlayerData.currentHigeLevel;

        Debug.Log(maxLvl);

        for (int i = 0; i <= levelButtons.Count - 1; i++)
        {
            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = true;
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            levelButtons[i].GetComponent<Button>().interactable = false;
        }


        Debug.Log(maxLvl);
        for (int i = 0; i <= maxLvl; i++)
        {

            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = false;
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            levelButtons[i].GetComponent<Button>().interactable = true;



        }
    }

    private void OnDisable()
    {
    }

}
