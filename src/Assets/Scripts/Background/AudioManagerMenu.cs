/*
 * Plays the menu's tap sound on request; the other three sound sources are held but not played
 * here.
 */
using UnityEngine;

public class AudioManagerMenu : MonoBehaviour
{
    public AudioSource tapSound;
    public AudioSource buyCarSound;
    public AudioSource upgradeSound;
    public AudioSource startSound;

    public void PlayTapSound()
    {
        tapSound.Play();
    }
}
