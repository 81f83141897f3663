/*
 * Runs a sequence of camera moves while the game is stopped, each ending with a numbered CenterFPU
 * camera switch. GameStopState(true) saves the current position and rotation. FristCameraSwitch
 * then blends toward the height and rotation of overlookpostion, SeconCamerSwitch jumps to a given
 * transform at the saved height, and Camerarecover blends back to the saved position. LateUpdate
 * advances whichever phase flag is set, checked in that order, and does nothing while GameStop is
 * false.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    [SerializeField]
    private Transform overlookpostion;
    private float initroation_Z;
    private bool isleftroation;
    private bool isrightroation;
    private bool iscenterroation;
    private float xdis;
    private float ydis;
    private float zdis;
    [SerializeField]
    private bool GameStop;
    private Vector3 currpostion;
    private Quaternion curroation;
    [SerializeField]
    private float FristFinishtime;
    [SerializeField]
    private float SecondFinishtime;

    [SerializeField]
    private float CameraRecoverTime;
    private Vector3 CameraTarPostion;
    private float timetemp;
    private bool isfrist;
    private bool issecond;
    private bool isCameraRecover;
    void Start()
    {

        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        xdis = transform.position.x - target.position.x;
        ydis = transform.position.y - target.position.y;
        zdis = transform.position.z - target.position.z;
        initroation_Z = transform.rotation.z;
    }

    void LateUpdate()
    {

        // Here a true GameStop means the sequence runs; the field is serialized, so it can also be
        // set in the inspector.
        if (!GameStop) return;
        if (isfrist)
        {
            // FristFinishtime is both the Slerp fraction each frame and the phase duration; 0.5
            // moves halfway per frame for half a second, and since Slerp clamps the fraction,
            // values of 1 or more snap in one frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, overlookpostion.rotation, FristFinishtime);
            transform.position = Vector3.Slerp(transform.position, new Vector3(transform.position.x, overlookpostion.position.y, transform.position.z), FristFinishtime);
            timetemp -= Time.deltaTime;
            if (timetemp <=0)
            {
                isfrist = false;
                CenterFPU.Getinstance.Cameraswitch(1);
            }
        }
        else if(issecond)
        {
            // Runs once, on the frame after SeconCamerSwitch, unless the first phase is still
            // running: the camera moves to the position CenterFPU returns and the flag is cleared.
            transform.position = CenterFPU.Getinstance.GetCenterEnemyPostion();
            issecond = false;
            CenterFPU.Getinstance.Cameraswitch(4);
        }
        else if(isCameraRecover)
        {
            // As in the first phase, CameraRecoverTime is both the blend fraction and the
            // duration; only position is restored, and the rotation stays as it is.
            transform.position = Vector3.Slerp(transform.position, currpostion, CameraRecoverTime);
            timetemp -= Time.deltaTime;
            if(timetemp <=0)
            {
                isCameraRecover = false;
                CenterFPU.Getinstance.Cameraswitch(6);
            }

        }
    }
    public void Leftroation()
    {
        isleftroation = true;
        isrightroation = false;
        iscenterroation = false;
    }
    public void Rightroation()
    {
        isleftroation = false;
        isrightroation = true;
        iscenterroation = false;
    }
    public void Centerroation()
    {
        isleftroation = false;
        isrightroation = false;
        iscenterroation = true;
    }
    /// <summary>
    /// The pose is saved only on true, so the recovery target is the pose from the most recent
    /// stop.
    /// </summary>
    public void GameStopState(bool State)
    {
        GameStop = State;
        if (GameStop)
        {
            currpostion = transform.position;
            curroation = transform.rotation;
        }
      
    }

    public void FristCameraSwitch()
    {
        isfrist = true;
        issecond = false;
        isCameraRecover = false;
        timetemp = FristFinishtime;
        Debug.Log("FristCameraSwitch");
    }

    public void SeconCamerSwitch(Transform t)
    {
        issecond = true;
        transform.position = t.position;
        // X and Z come from t while Y keeps the saved height; the saved rotation is reapplied as
        // well.
        transform.position = new Vector3(transform.position.x, currpostion.y, transform.position.z);
        transform.rotation = curroation;
        issecond = true;
        timetemp = SecondFinishtime;
        CameraTarPostion = new Vector3(transform.position.x, transform.position.y, transform.position.z + 5);
        // Camera switch 5 is requested immediately, before LateUpdate handles the issecond step
        // and requests switch 4.
        CenterFPU.Getinstance.Cameraswitch(5);

    }
    public void Camerarecover()
    {
        // The height snaps to the saved Y at once; the LateUpdate blend then brings X and Z back.
        transform.position = new Vector3(transform.position.x, currpostion.y, transform.position.z);

        isCameraRecover = true;
        timetemp = CameraRecoverTime;

    }
}
