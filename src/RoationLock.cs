/*
 * Pins the chosen Euler axes of this object's rotation to their values at Awake, reapplying them
 * on each Update; unlocked axes turn freely.
 */
using UnityEngine;

public class RoationLock : MonoBehaviour {
    Vector3 roation;
    [SerializeField]
    private bool Lock_X;
    [SerializeField]
    private bool Lock_Y;
    [SerializeField]
    private bool Lock_Z;
    void Awake()
    {
        roation = transform.eulerAngles;
    }
    void Update()
    {
        if (Lock_X)
        {
            transform.eulerAngles = new Vector3(roation.x, transform.eulerAngles.y,transform.eulerAngles.z);
        }
        if (Lock_Y)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, roation.y, transform.eulerAngles.z);
        }
        if (Lock_Z)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, roation.z);
        }
         
    }
}
