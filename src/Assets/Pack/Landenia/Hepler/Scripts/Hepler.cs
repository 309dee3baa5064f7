/*
 * Freezes game time when the object starts; OffPause restores normal time.
 */
using UnityEngine;

public class Hepler : MonoBehaviour {


	void Start () {
        Time.timeScale = 0;

    }

    public void OffPause()
    {
        Time.timeScale = 1;
    }

    void Update () {
		
	}
}
