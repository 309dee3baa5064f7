/*
 * Grants 100 gold after MIBEVO_Show reports a completed incentivized show. The button is enabled
 * only while MIBEVO_Show reports one available.
 */
using UnityEngine;
using UnityEngine.UI;

public class EarnButton : MonoBehaviour
{
    public Text rewardText;
    public Text moneyText;

    Button earnButton;

    void GiveReward()
    {
		PlayerData.Gold += 100;
		PlayerData.instance.SaveData();
		moneyText.text = PlayerData.Gold.ToString();
        // Unsubscribing here makes the reward fire once per request.
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
    }

    void OnEnable()
    {
        if (earnButton == null)
        {
            earnButton = gameObject.GetComponent<Button>();
        }
        // Clearing first keeps a single click handler when the object is enabled again.
        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButtonHandler);
    }

    public void OnDisable()
    {
        earnButton.onClick.RemoveAllListeners();
    }

    public void EarnButtonHandler()
    {
        // Removing before adding keeps one subscription even after repeated clicks.
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
        MIBEVO_Show.IncentivizedComplited += GiveReward;
        MIBEVO_Show.Instance.ShowIncentivized();
    }

    /// <summary>
    /// Polled every frame so the button follows availability.
    /// </summary>
    void Update()
    {
        earnButton.interactable = MIBEVO_Show.IncentivizedAvailable;
    }
}
