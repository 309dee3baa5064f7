/*
 * Manages a car's optional body parts on four sides. SetUPElements turns on the chosen variant for
 * each side. DesroySameElement breaks off the part on a hit side and turns it into a loose physics
 * object under a shared holder. The elements array records the active variant for each side as a
 * 1-based index, with 0 meaning none, so each side's part can be lost at most once.
 */
using UnityEngine;

public class DitalsHolder : MonoBehaviour
{
    public GameObject[] frontBumper;
    public Collider[] frontBumperColl;

    public GameObject[] rearBumper;
    public Collider[] rearBumperColl;

    public GameObject[] RBumper;
    public Collider[] RBumperColl;

    public GameObject[] LBumper;
    public Collider[] LBumperColl;

    public GameObject CarElementsHolder;

    /// <summary>
    /// Slots are 0 front, 1 left, 2 right and 3 rear, matching the cases in DesroySameElement. Both
    /// side slots take the same porogi value, so the side parts start as a matching pair.
    /// </summary>
    int[] elements = new int[4];

    private void Start()
    {
        if (GameManager.instance)
        {
            CarElementsHolder = GameManager.instance.CarElementsHolder;
        }
    }

    public void SetUPElements(BodyKits bodyKits)
    {
        elements[0] = bodyKits.front;
        elements[1] = bodyKits.porogi;
        elements[2] = bodyKits.porogi;
        elements[3] = bodyKits.button;

        // A kit value of 2 enables array entry 1, and 0 leaves that side bare.
        if (elements[0] > 0)
        {
            frontBumper[elements[0] - 1].SetActive(true);
        }

        if (elements[3] > 0)
        {
            rearBumper[elements[3] - 1].SetActive(true);
        }

        if (elements[1] > 0)
        {
            RBumper[elements[1] - 1].SetActive(true);
            LBumper[elements[1] - 1].SetActive(true);
        }
    }

    public void DesroySameElement(Storona storona)
    {
        switch (storona)
        {
            case Storona.Front:
                if (elements[0] > 0)
                {
                    // Moving the part under CarElementsHolder lets it stay behind when the car
                    // moves on. Its collider stops being a trigger, and a new Rigidbody is pushed
                    // up by 150 plus a random vector up to 200 long. Zeroing the slot makes later
                    // hits on this side do nothing.
                    frontBumper[elements[0] - 1].transform.SetParent(CarElementsHolder.transform);
                    frontBumperColl[elements[0] - 1].isTrigger = false;
                    Rigidbody bumperRB = frontBumper[elements[0] - 1].AddComponent<Rigidbody>();
                    bumperRB.AddForce(Vector3.up * 150 + UnityEngine.Random.insideUnitSphere * 200);
                    elements[0] = 0;
                }
                break;
            case Storona.L:
                if (elements[1] > 0)
                {
                    LBumper[elements[1] - 1].transform.SetParent(CarElementsHolder.transform);
                    LBumperColl[elements[1] - 1].isTrigger = false;
                    Rigidbody bumperRB = LBumper[elements[1] - 1].AddComponent<Rigidbody>();
                    bumperRB.AddForce(Vector3.up * 150 + UnityEngine.Random.insideUnitSphere * 200);
                    elements[1] = 0;
                }
                break;
            case Storona.R:
                if (elements[2] > 0)
                {
                    RBumper[elements[2] - 1].transform.SetParent(CarElementsHolder.transform);
                    RBumperColl[elements[2] - 1].isTrigger = false;
                    Rigidbody bumperRB = RBumper[elements[2] - 1].AddComponent<Rigidbody>();
                    bumperRB.AddForce(Vector3.up * 150 + UnityEngine.Random.insideUnitSphere * 200);
                    elements[2] = 0;
                }
                break;
            case Storona.Rear:
                if (elements[3] > 0)
                {
                    rearBumper[elements[3] - 1].transform.SetParent(CarElementsHolder.transform);
                    rearBumperColl[elements[3] - 1].isTrigger = false;
                    Rigidbody bumperRB = rearBumper[elements[3] - 1].AddComponent<Rigidbody>();
                    bumperRB.AddForce(Vector3.up * 150 + UnityEngine.Random.insideUnitSphere * 200);
                    elements[3] = 0;
                }
                break;
            default:
                break;
        }
    }

    public enum Storona
    {
        Front,
        R,
        L,
        Rear
    }
}
