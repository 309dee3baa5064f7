/*
 * Freezes game time while this object is enabled and restores normal speed when it is disabled.
 */
using UnityEngine;

public class PauseGUI : MonoBehaviour
{
    void OnEnable()
    {
        Time.timeScale = 0;
    }
    void OnDisable()
    {
        Time.timeScale = 1f;
    }

 
}
