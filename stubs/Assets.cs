// Stand-ins for the store assets the game uses: Realistic Car Controller (its car, camera and AI components hold
// what the scripts set and drive nothing), the ad services (an interstitial that is only logged, a rewarded video
// reported as watched to the end) and the rate-us prompt (logged).
using System;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public float maxspeed;
    public float engineTorque;
    public float downForce;
    public float brake;
    public float steerAngle;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCCAICarController : MonoBehaviour
{
    public Vector3 target;
}

public class GMHZ_Show
{
    public static readonly GMHZ_Show Instance = new GMHZ_Show();

    public void ShowNow()
    {
        Debug.Log("Interstitial ad");
    }
}

public class MIBEVO_Show
{
    public static readonly MIBEVO_Show Instance = new MIBEVO_Show();
    public static bool IncentivizedAvailable = true;
    public static Action IncentivizedComplited;

    public void ShowIncentivized()
    {
        Debug.Log("Rewarded video");
        if (IncentivizedComplited != null)
        {
            IncentivizedComplited();
        }
    }
}

namespace AppAdvisory.VSRATE
{
    public class RateUsManager
    {
        public static void ShowRateUsMessage()
        {
            Debug.Log("Rate us");
        }
    }
}
