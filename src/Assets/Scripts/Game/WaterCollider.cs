/*
 * Destroys any car entering the water trigger through KillCarWater, and for the human player also
 * shows the lose menu.
 */
using UnityEngine;

public class WaterCollider: MonoBehaviour {

   private void OnTriggerEnter(Collider other)
    {
        CarHP car = other.GetComponent<CarHP>();
        if(car == null)
        {
            return;
        }
        if (car.isBot)
        {
            car.KillCarWater();


        }
        else
        {
            car.KillCarWater();
            GameManager.instance.loseMenu.Display();
        }

    }

}
