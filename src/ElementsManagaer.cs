/*
 * Pools debris objects. CreateElement activates the first inactive one near the collision point
 * and launches it, or recycles an active one when the pool is exhausted.
 */
using UnityEngine;

public class ElementsManagaer : MonoBehaviour
{
    public GameObject[] elementMass;
    public Rigidbody[] elementsRB;
    public float speed;

    public void CreateElement(Vector3 positionCollision)
    {
        bool created = false;
        for (int i = 0; i < elementMass.Length; i++)
        {
            if (!created)
            {
                if (!elementMass[i].activeInHierarchy)
                {
                    created = true;
                    elementMass[i].transform.position = positionCollision + UnityEngine.Random.insideUnitSphere * 1 + Vector3.up;
                    elementMass[i].SetActive(true);
                    elementsRB[i].AddForce(Vector3.up * speed + UnityEngine.Random.insideUnitSphere * 200);
                }
            }
        }

        if (!created)
        {
            // Random.Range excludes its upper bound, so the last pool entry is never picked.
            // Toggling the object off and on restarts it at the exact collision point.
            int random = UnityEngine.Random.Range(0, elementMass.Length - 1);
            elementMass[random].transform.position = positionCollision;
            elementMass[random].SetActive(false);
            elementMass[random].SetActive(true);
            elementsRB[random].AddForce(Vector3.up * speed + UnityEngine.Random.insideUnitSphere * 200);
        }
    }
}
