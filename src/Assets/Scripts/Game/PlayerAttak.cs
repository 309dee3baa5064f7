/*
 * Deals ramming damage when this trigger meets another car body, and Initialize must supply
 * maxDamage first. OnTriggerEnter works out the struck side of the target. If relative speed and
 * own speed both exceed 6, it damages the target, fires story events and aggro, and calls
 * TransferBomb. previousTarget and CoolDown block repeat hits on one car for about a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerAttak : MonoBehaviour
{
    public GameObject selfGO;
    private Rigidbody selfRB;
    private int maxDamage;

    public CarInList carSelfinList;
    private GameObject previousTarget;

    /// <summary>
    /// Read when the component is created; Initialize reads GameManager.instance again and replaces
    /// it.
    /// </summary>
    private GameManager gameManagerSkript = GameManager.instance;

    // Use this for initialization
    void Start()
    {
        selfRB = selfGO.GetComponent<Rigidbody>();
    }

    public void Initialize(int maxDamage)
    {
        this.maxDamage = maxDamage;
        gameManagerSkript = GameManager.instance;
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CarBody")
        {
            if (other.gameObject != selfGO && other.gameObject != previousTarget)
            {
                previousTarget = other.gameObject;
                StartCoroutine(CoolDown());

                Rigidbody otherRB = other.GetComponent<Rigidbody>();
                // Length of the relative velocity: velocities of 10 and -4 along one axis give 14.
                float deltaSpeed = Math.Abs(Vector3.Distance(selfRB.velocity, otherRB.velocity));

                var yDelta = (transform.forward + other.transform.forward).magnitude;
                // With unit vectors, yDelta is 0 for opposite headings, about 1.41 at right angles
                // and 2 for the same heading. xDelta above 1.7 means this car points roughly along
                // the target's right axis, and below 0.3 means it points against it.
                var xDelta = (transform.forward + other.transform.right).magnitude;
                DitalsHolder.Storona hitSide;

                // Both branches pick L or R the same way; yDelta below 1 only turns the remaining
                // case into Rear instead of Front, so opposite headings (yDelta 0, xDelta about
                // 1.41) give Rear.
                if (yDelta < 1)
                {
                    if (xDelta > 1.7f || xDelta < 0.3f)
                    {
                        if (xDelta > 1.7f)
                            hitSide = DitalsHolder.Storona.L;
                        else
                            hitSide = DitalsHolder.Storona.R;
                    }

                    else
                        hitSide = DitalsHolder.Storona.Rear;
                }
                else
                {
                    if (xDelta > 1.7f || xDelta < 0.3f)
                    {
                        if (xDelta > 1.7f)
                            hitSide = DitalsHolder.Storona.L;
                        else
                            hitSide = DitalsHolder.Storona.R;
                    }

                    else
                        hitSide = DitalsHolder.Storona.Front;
                }

                if (deltaSpeed > 6f)
                {
                    if (Math.Abs(selfRB.velocity.magnitude) > 6f)
                    {

                        CreateElements();
                        CreateElements();
                        CreateElements();
                        // The cap grows faster than maxDamage: 100 gives about 275. Speed here
                        // already exceeds 6, so speed 8 with multiplier 1 gives about 2200, which
                        // is clamped to 275; only a multiplier below about 1/6 keeps damage under
                        // the cap.
                        float maxdmg = (float)Math.Pow(maxDamage, 1.22f);
                        float dmg = Math.Abs(selfRB.velocity.magnitude) *maxdmg;
                        dmg *= gameManagerSkript.damageMulnipl;
                        Debug.Log(maxdmg);
                        dmg = Mathf.Clamp(dmg, 0, maxdmg);

                        CarHP otherCarHP = other.GetComponent<CarHP>();
                        if (otherCarHP != carSelfinList.carHP && otherCarHP.alive)
                        {
                            if (otherCarHP.curretHP == otherCarHP.maxHP)
                                GameManager.instance.storyManager.EventAlarm(StoryManager.AlarmEventName.firstStrike);
                            // Both events are raised before TakeDamage and are judged on the HP
                            // from before this hit.
                            if (otherCarHP.curretHP <= dmg && otherCarHP.alive)
                                GameManager.instance.storyManager.EventAlarm(StoryManager.AlarmEventName.kill);

                            Debug.Log("damage =" + dmg);
                            otherCarHP.TakeDamage((int)dmg, hitSide, CauseOfDeath.enemy);


                            gameManagerSkript.UpAggro(carSelfinList);

                            carSelfinList.carHP.TransferBomb(other.GetComponent<CarHP>());
                        }

                    }
                }
            }
        }
    }

    IEnumerator CoolDown()
    {
        yield return new WaitForSeconds(1f);
        previousTarget = null;
    }

    void CreateElements()
    {
        // Vector3.forward is the world Z axis, so elements appear 2 units along world Z, not ahead
        // of the car.
        GameManager.instance.elementManagerScript.CreateElement(transform.position + Vector3.forward * 2);
    }
}
