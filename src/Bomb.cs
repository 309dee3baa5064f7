/*
 * Runs a countdown that lowers _timer once per second and shows it on a TextMesh, or shows a blank
 * for bots. When it ends, it plays the explosion effect and invokes BombBoWAction. ResetTimer
 * restarts the count from 10 and sets whether the display is hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    [SerializeField] private int _timer;
    [SerializeField] private ParticleSystem _boom;

    public Action BombBoWAction;
    public TextMesh timerText;

    private bool isBot;

    private void Start()
    {
        _timer = 10;
        StopAllCoroutines();
        StartCoroutine(CrTimerBomb());
    }

    IEnumerator CrTimerBomb()
    {
        // Starting from 10, the loop runs eleven times and exits once _timer reaches -1, which is
        // the last value written to the text.
        while (_timer >= 0)
        {
            yield return new WaitForSeconds(1);
            _timer--;
            if (isBot)
            {
                timerText.text = " ";
            }
            else
            {
                timerText.text = _timer.ToString();
            }
        }

        // The explosion effect plays only when BombBoWAction has a subscriber.
        if (BombBoWAction != null)
        {
            _boom.gameObject.SetActive(true);
            _boom.Play();
            Debug.Log("BombBoWAction");
            BombBoWAction();
        }
    }

    public void ResetTimer(bool isBot)
    {
        this.isBot = isBot;
        StopAllCoroutines();
        _timer = 10;
        if (isBot)
        {
            timerText.text = " ";
        }
        else
        {
            timerText.text = _timer.ToString();
        }
        StartCoroutine(CrTimerBomb());
    }
}
