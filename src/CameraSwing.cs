/*
 * Tilts the camera around its local Z axis during a turn and eases it back to its starting tilt
 * afterward. Init captures the starting rotation half a second after Start. StartRoation picks a
 * target Roation_ZMax degrees to one side, and LateUpdate slerps toward it until StopRoation, then
 * slerps back until within 0.01 degrees, when IsRecover halts further updates. GameStopState(true)
 * freezes both motions.
 */
using UnityEngine;

public class CameraSwing : MonoBehaviour
{
    private bool IsStartRoation;
    private Quaternion CameraInitRoation;
    private Vector3 CameraInitEuler;
    private Quaternion TargetRoation;
    private bool GameStop;
    private bool IsRecover;
    [SerializeField]
    private float RecoverSpeed = 5;
    private bool IsRoation;
    [SerializeField]
    private float RoationSpeed = 2;
    [SerializeField]
    private float Roation_ZMax = 15;
    void Start()
    {
        Invoke("Init", 0.5f);
    }

    void Init()
    {
        CameraInitRoation = transform.localRotation;
        CameraInitEuler = transform.localEulerAngles;
    }
    public void StartRoation(bool IsRight,float Scale)
    {


        IsStartRoation = true;
        if(!IsRight)
        {
            // Left turns add Roation_ZMax to the starting Z angle and right turns subtract it; a
            // call made before Init runs uses a zero starting angle.
            TargetRoation = Quaternion.Euler(CameraInitEuler.x,CameraInitEuler.y,CameraInitEuler.z+1*Roation_ZMax);
        }
        else
        {
            TargetRoation = Quaternion.Euler(CameraInitEuler.x, CameraInitEuler.y, CameraInitEuler.z + 1 * -Roation_ZMax);
        }
        IsRecover = false;
    }

    public void StopRoation()
    {
        IsStartRoation = false;
    }
    public void GameStopState(bool flag)
    {
        GameStop = flag;
    }
    void LateUpdate()
    {
        if (GameStop) return;
        if (IsStartRoation)
        {
            // Time.deltaTime * RoationSpeed is a frame-rate dependent fraction, e.g. 2 × 0.016 ≈
            // 0.03 of the remaining angle per frame at 60 fps.
            transform.localRotation = Quaternion.Slerp(transform.localRotation, TargetRoation, Time.deltaTime * RoationSpeed);
        }
        else if (!IsRecover)
        {
            transform.localRotation = Quaternion.Slerp(transform.localRotation, CameraInitRoation, Time.deltaTime * RecoverSpeed);
            if (Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.z, CameraInitEuler.z)) <= 0.01f)
            {
                IsRecover = true;
            }
        }


    }
}
