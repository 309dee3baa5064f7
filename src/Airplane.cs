/*
 * Drives a scripted plane through three phases that Update runs in turn: it slides along x toward
 * the first target point, turns its yaw to zero, then flies toward the second target point with
 * the fire effect on. Init starts the sequence. Each phase clears its own flag and sets the next
 * one once the plane is close enough. Only during the last phase does touching a car with CarHP
 * kill that car and schedule the plane's removal.
 */
using System;
using UnityEngine;

public class Airplane : MonoBehaviour
{
    [SerializeField] private GameObject[] _targetPoints = new GameObject[2];
    [SerializeField] private ParticleSystem _boom;
    [SerializeField] private GameObject _fireParticleSystem;

    private bool _isMoveAngar;
    private bool _isRotate;
    private bool _isRise;

    [SerializeField] private float speedDirve = 2;
    [SerializeField] private float speedRotate = 2;
    [SerializeField] private float speedRise = 2;

    private Vector3 velocity = Vector3.zero;
    private float currentVel;

    [ContextMenu("StartAirplane")]
    public void Init()
    {
        _isMoveAngar = true;
    }


    void Update()
    {
        // Only x is damped here, and y and z are kept. SmoothDamp only approaches its target, so
        // the phase ends within 1.5 units of the first point instead of waiting for an exact
        // match.
        if (_isMoveAngar)
        {
            var result = Mathf.SmoothDamp(transform.position.x, _targetPoints[0].transform.position.x, ref currentVel, speedDirve);
            transform.position = new Vector3(result, transform.position.y, transform.position.z);
            if (System.Math.Abs(gameObject.transform.position.x - _targetPoints[0].transform.position.x) < 1.5f)
            {
                _isMoveAngar = false;
                _isRotate = true;
            }
        }
        if (_isRotate)
        {
            var result = Mathf.SmoothDampAngle(transform.eulerAngles.y, 0, ref currentVel, speedRotate);
            transform.eulerAngles = new Vector3(transform.rotation.x, result, transform.rotation.z);
            if (System.Math.Abs(Mathf.DeltaAngle(gameObject.transform.eulerAngles.y, 0)) < 1)
            {
                _isRotate = false;
                _isRise = true;
            }
        }
        if (_isRise)
        {
            Debug.Log(Math.Abs(gameObject.transform.position.z - _targetPoints[1].transform.position.z));
            _fireParticleSystem.SetActive(true);
            transform.position = Vector3.SmoothDamp(transform.position, _targetPoints[1].transform.position, ref velocity, speedRise);
            // The phase ends on the z gap alone, once it is under 4 units. It then destroys the
            // parent object, which removes the plane along with it.
            if (Math.Abs(gameObject.transform.position.z - _targetPoints[1].transform.position.z) < 4)
            {
                Debug.Log("kill");
                _isRise = false;

                Destroy(gameObject.transform.parent.gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Contacts count only in the rising phase, so cars touched while taxiing or turning are
        // ignored.
        if (!_isRise) return;

        var otherCarHp = other.gameObject.GetComponent<CarHP>();
        if (otherCarHp == null) return;

        if (_boom != null)
        {
            var boom = Instantiate(_boom, other.gameObject.transform.position, Quaternion.identity);
            boom.Play();
            Destroy(boom, 2);
        }

        otherCarHp.KillCar();

        Destroy(gameObject, 1f);
    }

}
