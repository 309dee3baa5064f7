/*
 * End-of-round panel that inherits PauseGUI, so the game is frozen while it is shown and resumes
 * when it is hidden. Start wires the assigned buttons, the Display methods fill the reward text
 * and show or hide the reward panel, and the navigation methods call GMHZ_Show.Instance.ShowNow
 * before loading a scene.
 */
using AppAdvisory.VSRATE;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinLoseGUI : PauseGUI
{
    [SerializeField]
    private Button          _nextButton;

    [SerializeField]
    private Button _menuButton;

    [SerializeField]
    private Button          _rateusButton;

    [SerializeField]
    private Button          _restartButton;

    [SerializeField]
    public GameObject rewardPanel;

    [SerializeField]
    private Text            _rewardText;

    // Use this for initialization
    private void Start()
    {
        // Clearing listeners first keeps one handler per button; unassigned buttons are skipped.
        if (_menuButton != null)
        {
            _menuButton.onClick.RemoveAllListeners();
            _menuButton.onClick.AddListener(GoToMenu);
        }
 
        if (_nextButton != null)
        {
            _nextButton.onClick.RemoveAllListeners();
            _nextButton.onClick.AddListener(Next);
        }

        if (_rateusButton != null)
        {
            _rateusButton.onClick.RemoveAllListeners();
            _rateusButton.onClick.AddListener(DisplayRateUs);
        }

        if (_restartButton != null)
        {
            _restartButton.onClick.RemoveAllListeners();
            _restartButton.onClick.AddListener(Restart);
        }
    }

    public void NextMission()
    {

        GMHZ_Show.Instance.ShowNow();
        Debug.Log(1111);
        // Mission pack 0 loads Port, any other pack loads Deck.
        if (PlayerData.missionPack == 0)
        {
            SceneManager.LoadScene("Port");
        }
        else
        {
            SceneManager.LoadScene("Deck");
        }
    }

    public void Restart()
    {
        GMHZ_Show.Instance.ShowNow();
        // timeScale is global and outlives the scene load, so it is reset to 1 before loading.
        Time.timeScale = 1f;
        GameManager.instance.LoardingImage.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void GoToMenu()
    {
        GMHZ_Show.Instance.ShowNow();
        Time.timeScale = 1f;
        GameManager.instance.LoardingImage.SetActive(true);
        SceneManager.LoadScene("Menu");
    }

    private void Next()
    {
  
    }

    private void DisplayRateUs()
    {
        RateUsManager.ShowRateUsMessage();
    }

    public void Display(int reward)
    {
        gameObject.SetActive(true);
    
        // Both mission types show the reward the same way; any other value throws.
        switch (PlayerData.instance.missionType)
        {
            case MissionType.random:
                _rewardText.text = reward.ToString();
                break;
            case MissionType.carrer:
                _rewardText.text = reward.ToString();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Shows the panel without the reward part.
    /// </summary>
    public void Display()
    {
        rewardPanel.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the reward part with the given amount.
    /// </summary>
    public void DisplayLose(int reward)
    {
        _rewardText.text = reward.ToString();
        rewardPanel.SetActive(true);
        gameObject.SetActive(true);
    }
}
