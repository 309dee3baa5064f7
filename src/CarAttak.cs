/*
 * Runs a bot's combat by rewriting the target point of its RCC AI controller. StartBot wakes the
 * bot into a waiting state. Update then moves it between attacking a chosen car, driving away to a
 * spawn point and picking a new target, all timed by the shared mineTimer. Trigger contacts with
 * other car bodies work out which side was hit. On a fast enough ram they damage the other car's
 * CarHP, pass on any bomb and send this bot away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarAttak : MonoBehaviour
{
    public RCCAICarController RCCAI;
    GameObject target;
    public GameObject selfGO;
    int maxDamage;
    Rigidbody selfRB;
    Transform wayAwayTarget;
    [SerializeField] State state;
    float mineTimer;
    float timeWait;
    int timerToChengeTarget;

    public CarInList carSelfinList;

    enum State
    {
        waiting,
        attak,
        die,
        driveaway
    }

    GameObject previousTarget;
    GameManager gameManagerSkript = GameManager.instance;
    /// <summary>
    /// Keeps Update idle until StartBot has set the damage value and the rigidbody it needs.
    /// </summary>
    bool unactive = true;

    void Start()
    {
        gameManagerSkript = GameManager.instance;
    }

    public void StartBot(int maxDamage)
    {
        state = State.waiting;
        timeWait = UnityEngine.Random.Range(3f, 5f);
        unactive = false;
        this.maxDamage = maxDamage;
        selfRB = selfGO.GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (unactive)
        {
            return;
        }
        mineTimer += Time.deltaTime;
        switch (state)
        {
            case State.waiting:
                if (mineTimer > timeWait)
                {
                    SearchNewtarget();
                    mineTimer = 0;
                }
                break;

            case State.attak:
                // The bot re-aims every 0.1 s, and timerToChengeTarget counts these re-aims, so
                // more than 50 is about five seconds of chasing. Random.Range(0, 20) gives 0 to
                // 19, so 14 values of 20 (70%) pick a new target and the other 30% drive away.
                if (mineTimer > 0.1f)
                {
                    RCCAI.target = target.transform.position;
                    mineTimer = 0;
                    timerToChengeTarget++;
                    if (timerToChengeTarget > 50)
                    {
                        if (UnityEngine.Random.Range(0, 20) > 5)
                        {
                            SearchNewtarget();
                        }
                        else
                        {
                            DriveAway();
                        }
                        mineTimer = 0;
                    }
                }
                break;

            case State.driveaway:
                // Every 20th frame the bot re-aims at the raw spawn point, not the lowered and
                // clamped point that DriveAway first set. Getting within 7 units, or spending more
                // than 7 s, ends the retreat with a new target.
                if (Time.frameCount % 20 == 0)
                {
                    RCCAI.target = wayAwayTarget.position;
                    if (Math.Abs(Vector3.Distance(wayAwayTarget.position, transform.position)) < 7)
                    {
                        mineTimer = 0;
                        SearchNewtarget();
                    }
                }
                if (mineTimer > 7)
                {
                    mineTimer = 0;
                    SearchNewtarget();
                }
                break;

            case State.die:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Picks the other car farthest from a point 5 units ahead along world +Z. Cars below y = 0
    /// lose a million, so they can never beat the starting maximum of 0. If no car scores above 0,
    /// target keeps its previous value.
    /// </summary>
    void SearchNewtarget()
    {
        timerToChengeTarget = 0;
        var lenthMAX = 0f;
        var lenth = 0f;
        foreach (CarInList carInline in gameManagerSkript.carList)
        {
            if (carInline.GO != selfGO)
            {
                lenth = Math.Abs(Vector3.Distance(transform.position + Vector3.forward * 5, carInline.GO.transform.position));
                if (carInline.GO.transform.position.y < 0)
                {
                    lenth -= 1000000f;
                }

                if (lenth > lenthMAX)
                {
                    lenthMAX = lenth;
                    target = carInline.GO;
                }
            }
        }
        StartDriveToTarget();
    }


    void StartDriveToTarget()
    {
        state = State.attak;
        RCCAI.target = target.transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        // previousTarget blocks repeated hits on the same car until CoolDown clears it one second
        // later.
        if (other.tag == "CarBody" && other.gameObject != selfGO && other.gameObject != previousTarget)
        {
            previousTarget = other.gameObject;
            StartCoroutine(CoolDown());
            Rigidbody otherRB = other.GetComponent<Rigidbody>();
            var deltaSpeed = Math.Abs(Vector3.Distance(selfRB.velocity, otherRB.velocity));
            // Both sums add unit vectors, so |a + b| = sqrt(2 + 2cos θ). yDelta below 1 means the
            // headings are more than 120° apart. xDelta above 1.7 means this car's forward is
            // within about 64° of the other's right (L), and below 0.3 within about 17° of its
            // left (R). Otherwise the side is Rear for opposed headings and Front for the rest.
            // For example, two cars facing the same way give yDelta 2 and xDelta about 1.41, so
            // Front.
            var yDelta = (transform.forward + other.transform.forward).magnitude;
            var xDelta = (transform.forward + other.transform.right).magnitude;
            DitalsHolder.Storona hitSide;
            if (yDelta < 1)
            {

                if (xDelta > 1.7f || xDelta < 0.3)
                {
                    if (xDelta > 1.7f)
                        hitSide = DitalsHolder.Storona.L;
                    else
                        hitSide = DitalsHolder.Storona.R;
                }
                else
                {
                    hitSide = DitalsHolder.Storona.Rear;
                }
            }
            else
            {
                if (xDelta > 1.7f || xDelta < 0.3)
                {
                    if (xDelta > 1.7f)
                        hitSide = DitalsHolder.Storona.L;
                    else
                        hitSide = DitalsHolder.Storona.R;
                }
                else
                {
                    hitSide = DitalsHolder.Storona.Front;
                }
            }
            // Both the relative speed and this car's own speed must exceed 5, so being rammed
            // while slow deals nothing from this side.
            if (deltaSpeed > 5)
            {
                if (Math.Abs(selfRB.velocity.magnitude) > 5f)
                {

                    CreateElements();
                    CreateElements();
                    CreateElements();
                    // For example, speed 10, maxDamage 100 and multiplier 0.05 give 50. The clamp
                    // caps any hit at 0.8 × maxDamage. Front hits deal no damage and skip aggro,
                    // retreat and bomb transfer.
                    var dmg = Math.Abs(selfRB.velocity.magnitude) * maxDamage * gameManagerSkript.damageMulnipl;
                    dmg = Mathf.Clamp(dmg, 0, maxDamage * 0.8f);
                    if (hitSide != DitalsHolder.Storona.Front && other.GetComponent<CarHP>().alive)
                    {
                        other.GetComponent<CarHP>().TakeDamage((int)dmg, hitSide, CauseOfDeath.enemy);
                        gameManagerSkript.UpAggro(carSelfinList);
                        DriveAway();
                        selfGO.GetComponent<CarHP>().TransferBomb(other.GetComponent<CarHP>());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Random.Range(0, 7) picks a start index from 0 to 6. The loop steps past any spawn point
    /// within 5 units of the car, wrapping from 8 back to 0. The chosen point is lowered by 8 and
    /// clamped to ±90 on x and z.
    /// </summary>
    void DriveAway()
    {
        state = State.driveaway;
        var spawnPoints = gameManagerSkript.spawnManagerScript.spawnPoints;
        var id = UnityEngine.Random.Range(0, 7);
        for (int a = 0; a < spawnPoints.Length; a++)
        {
            if (Math.Abs(Vector3.Distance(spawnPoints[id].position, gameObject.transform.position)) < 5f)
            {
                id++;
                if (id >= 8)
                    id = 0;
            }
        }

        wayAwayTarget = spawnPoints[id];
        var _locpos = wayAwayTarget.transform.position + Vector3.down * 8f;
        _locpos = new Vector3(Mathf.Clamp(_locpos.x, -90, 90), _locpos.y, Mathf.Clamp(_locpos.z, -90, 90));
        RCCAI.target = _locpos;
    }

    IEnumerator CoolDown()
    {
        yield return new WaitForSeconds(1);
        previousTarget = null;
    }

    void CreateElements()
    {
        // Debris appears 2 units along world +Z, whatever the car's heading.
        gameManagerSkript.elementManagerScript.CreateElement(transform.position + Vector3.forward * 2);
    }
}
