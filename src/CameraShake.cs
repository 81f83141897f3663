/*
 * Jolts the camera's local position for shaketime seconds after StartShakeCamera. During the first
 * half it moves 5 units per frame along the +1,+1,+1 diagonal, during the second half 5 units back
 * along the opposite diagonal, and then the shake stops.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    private bool isshake;
    private float timetmep;
    [SerializeField]
    private float shaketime = 0.2f;
    private float timetemp1;

    void Update()
    {
        if (isshake)
        {
            ShakeCamera();
        }
    }
    private void ShakeCamera()
    {
        timetmep -= Time.deltaTime;
        if (timetmep >= timetemp1)
        {
            Vector3 pos = transform.localPosition;
            Vector3 target = new Vector3(pos.x + 10, pos.y + 10, pos.z + 10);
            // The target is about 17.3 units away, so each frame moves the full 5 units.
            transform.localPosition = Vector3.MoveTowards(pos, target, 5);
        }
        else if (timetmep >= 0)
        {
            Vector3 pos = transform.localPosition;
            Vector3 target = new Vector3(pos.x - 10, pos.y - 10, pos.z - 10);
            transform.localPosition = Vector3.MoveTowards(pos, target, 5);
        }
        else
        {
            isshake = false;
            timetmep = shaketime;
        }
    }
    public void StartShakeCamera()
    {
        timetmep = shaketime;
        timetemp1 = timetmep / 2;
        isshake = true;
    }
}
