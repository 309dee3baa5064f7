/*
 * Smooths sudden velocity jumps of a rigidbody after each physics step. A change beyond
 * RangeLimitChange is replaced by the previous velocity scaled by downChange, or by its square
 * when the change is at least double. Every step also damps the velocity by 0.9975.
 */
using UnityEngine;
using System.Collections;

using Vector3 = UnityEngine.Vector3;

public class kostilBody : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(updte());
    }

    IEnumerator updte()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();

            curentVelosVector3 = SelfRigidbody.velocity;

            // For example, old (10,0,0) and new (10.7,0,0) differ by 0.7, so the velocity becomes
            // (9,0,0), then 8.9775 after damping, which is stored for the next step.
            float distansDelta = Vector3.Distance(oldVelosVector3, curentVelosVector3);
            if (distansDelta > RangeLimitChange)
            {
                if (distansDelta < RangeLimitChange * 2)
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange, oldVelosVector3.y * downChange, oldVelosVector3.z * downChange);
                else
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange * downChange, oldVelosVector3.y * downChange * downChange, oldVelosVector3.z * downChange * downChange);
            }

            SelfRigidbody.velocity = SelfRigidbody.velocity * 0.9975f;

            oldVelosVector3 = SelfRigidbody.velocity;
        }
    }

    public Rigidbody SelfRigidbody;

    public Vector3 curentVelosVector3 = new Vector3();
    public Vector3 oldVelosVector3 = new Vector3();
    public float RangeLimitChange = 0.5f;
    public float downChange = 0.9f;
}
