/*
 * Spins the camera about its vertical axis outside the garage and eases it toward a fixed heading
 * inside; InGarage switches the mode and sets the speed.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{

    public float speed;
    Quaternion rightTurn;
    public bool inGarage = false;

    public void InGarage(bool inGarage)
    {
        this.inGarage = inGarage;
        if (inGarage)
        {
            speed = 70;
        }
        else
        {
            speed = 30;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!inGarage)
        {
            // Speed is in degrees per second: at speed 30 and 0.02 s frames, the camera turns 0.6
            // degrees per frame.
            rightTurn = Quaternion.Euler(0f, Time.deltaTime * speed, 0f);
            transform.rotation = transform.rotation * rightTurn;
        }
        else
        {
            Quaternion down = Quaternion.Euler(0f, -75, 0f);
            // A factor of deltaTime times 5 closes a fraction of the remaining angle each frame,
            // so the camera approaches -75 degrees without overshooting.
            transform.rotation = Quaternion.Slerp(transform.rotation, down, Time.deltaTime * 5);
        }
    }
}
