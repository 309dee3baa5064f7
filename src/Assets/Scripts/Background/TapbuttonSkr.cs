/*
 * If a Button is attached, each click plays the tap sound through whichever manager instance
 * currently exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapbuttonSkr : MonoBehaviour
{
    void Start()
    {
        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.AddListener(TaskOnClick);
        }
    }

    private void TaskOnClick()
    {
        // GameManager wins when both exist; with neither, the click stays silent.
        if (GameManager.instance)
        {
            GameManager.instance.audioManagerMenu.PlayTapSound();
        }
        else if (MenuManager.instance)
        {
            MenuManager.instance.audioManagerMenu.PlayTapSound();
        }
    }
}
