/*
 * Offers three methods that take achievement data, each with an empty body.
 */
using UnityEngine;

public class AhiveInMenu : MonoBehaviour {
	
    public void  SetGotRew(AchievementsData AD)
    {
        
    }

    public void SetGot(AchievementsData AD)
    {

    }

    public void SetToDO(AchievementsData AD)
    {

    }

}
