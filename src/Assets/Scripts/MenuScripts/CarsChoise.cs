/*
 * Sets up the chapter buttons. The first chapter is always made clickable. In debug builds every
 * later chapter is unlocked by hiding its lock image, making its background opaque and enabling
 * its button; outside debug builds the later chapters are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarsChoise : MonoBehaviour
{
	public GameObject[] chapters;

    public void OpenLevels()
    {
		chapters[0].GetComponent<Button>().interactable = true;
		for (int i = 1; i < chapters.Length; ++i)
		{
            if (Debug.isDebugBuild)
            {

                chapters[i].transform.Find("ImageMask").Find("ImageLock").GetComponent<Image>().enabled = false;
                chapters[i].transform.Find("ImageMask").Find("ImageBG").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                chapters[i].GetComponent<Button>().interactable = true;
                continue;
            }
        }
    }

}
