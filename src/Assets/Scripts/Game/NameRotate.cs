/*
 * Keeps this object facing the same way as the game camera by copying the camera's forward vector
 * on a repeating timer rather than every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NameRotate : MonoBehaviour
{
    public Transform cameraTransform;
    private Transform objectTransform;
    public GameManager gameManager = GameManager.instance;

    // Use this for initialization
    void Start()
    {
        gameManager = GameManager.instance;
        cameraTransform = gameManager.RCCcamGO.transform;
        objectTransform = transform;
        StartCoroutine(AlignSprite());
        objectTransform.forward = cameraTransform.forward;
    }

    IEnumerator AlignSprite()
    {
        // The random delay is drawn once per instance, so many objects update at staggered times.
        // WaitForSeconds follows timeScale, so updates stop while time is frozen.
        WaitForSeconds wfs = new WaitForSeconds(0.1f + UnityEngine.Random.Range(0f, 0.1f));

        while (true)
        {
            objectTransform.forward = cameraTransform.forward;
            yield return wfs;
        }
    }

}
