/*
 * Draws a health bar by scaling this object's x axis to the given value, with negative values
 * clamped to zero.
 */
using UnityEngine;

public class OnSceneSlider : MonoBehaviour
{
    public void SetHPSlider(float hp)
    {
        if (hp >= 0)
            transform.localScale = new Vector3(hp, 1, 1);
        else
            transform.localScale = new Vector3(0, 1, 1);
    }

    void Start() { }

    void Update() { }
}
