/*
 * Calls CenterFPU.BeATK(10) each time a collider tagged Enemy enters this object's trigger.
 */
using UnityEngine;

public class CarCollider : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            CenterFPU.Getinstance.BeATK(10);
        }
    }
    void OnTriggerExit(Collider other)
    {
    }



}
