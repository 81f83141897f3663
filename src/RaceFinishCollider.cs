/*
 * When the Player-tagged collider enters, this finish trigger runs the winning jiesuan(true) path.
 */
using UnityEngine;

public class RaceFinishCollider : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            CenterFPU.Getinstance.jiesuan(true);

        }
    }
}
