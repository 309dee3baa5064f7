/*
 * Links one upgrade entry in the garage screen to the shared upgrade manager: UpgradeButton
 * forwards this entry's id to Upgrade, and MainButton calls OffAllUpgradesButtons, then shows
 * upgradeLable and tints progress with the manager's notusedUpdateColor.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public class UpgradeLable : MonoBehaviour
{
    public Text paramCount;
    public Text priseToUp;
    public Text upCount;
    public Text saleText;
    public Image progress;
    public Button upgradeButton;
    public GameObject upgradeLable;
    /// <summary>
    /// Passed unchanged to Upgrade by UpgradeButton.
    /// </summary>
    public int id;

    public void UpgradeButton()
    {
        MenuManager.instance.garageManager.upgradeManager.Upgrade(id);
    }

    public void MainButton()
    {
        MenuManager.instance.garageManager.upgradeManager.OffAllUpgradesButtons();
        upgradeLable.SetActive(true);
        progress.color = MenuManager.instance.garageManager.upgradeManager.notusedUpdateColor;
    }
}
