/*
 * Groups references to a slider, its GameObject and a label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderUI : MonoBehaviour
{

    public GameObject SliderGO;
    public Slider slider;
    public Text name;

}
