/*
 * Places the game camera each frame in one of three modes chosen in LateUpdate: an orbit around
 * the target while ISRoation is set, an opening sweep from 180 to 0 degrees while IsRation_OP is
 * set, and otherwise a damped follow behind the target. On top of these it adds a timed HUD flash
 * started by StartShake, a short sideways jolt for obstacles, and a Z-axis tilt during turns that
 * eases back afterward. The opening sweep starts in Start and SkillOver restarts it. The height
 * used by BossShow is recorded only after the sweep has ended.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float distanceDamping = 2.0f;
    private float currentDistance;
    public bool isshake;
    [SerializeField]
    private float shaketime = 0.5f;
    private float timetemp;
    private float timetemp1;
    [SerializeField]
    private float shakeangle = 100;
    [SerializeField]
    private GameObject HudMask;

    Quaternion initration;

    private bool ISRoation;

    private float _angleY;
    private float _posZ;
    private Transform _targetTrans;
    private Transform _camTrans;

    bool IsStartRoation;
    Quaternion CameraInitRoation;
    Vector3 CameraInitEuler;
    Quaternion TargetRoation;
    private bool GameStop;
    private bool IsRecover;
    private float RecoverSpeed = 5;

    private float RoationSpeed = 2;

    private float Roation_ZMax = 12.5f;

    public bool IsShake_Obstacle;

    private float shaketime_obstacle = 0.05f;
    private float shaketime_obstacletemp;
    [SerializeField]
    private float Ypostion;
    private float _posZ_OP;

    void Awake()
    {
        // Cars with id 12 or 13 get the camera half a unit farther back; this runs in Awake, so
        // Start copies the larger value into currentDistance and _posZ_OP.
        if (Player.GetInstance().carid == 13)
        {
            distance += 0.5f;
        }
        else if (Player.GetInstance().carid == 12)
        {
            distance += 0.5f;
        }
    }
    void Start()
    {
        currentDistance = distance;

        initration = transform.rotation;

        _angleY = 0;
        _posZ = -10;
        _targetTrans = target;
        _camTrans = transform;


        CameraInitRoation = transform.localRotation;
        CameraInitEuler = transform.localEulerAngles;


        if (HudMask == null)
        {
            HudMask = GameObject.Find("UI Root_Tracks/Panel_main/HudMask");
        }

        // The sweep runs from the first frame, so follow does not run until _angleY_OP has counted
        // down to 0.
        IsRation_OP = true;
        _posZ_OP = distance;
        // After five seconds, init polls once per second until the sweep has ended, then records
        // the camera height for BossShow.
        Invoke("init",5);
    }
    void init()
    {
        if(IsRation_OP==false)
        {
            Ypostion = transform.position.y;
        }
        else
        {
            Invoke("init", 1);
        }
    }
    private void FindTarget()
    {
        GameObject go = GameObject.FindGameObjectWithTag("Player");
    }
    private float _angleY_OP = 180;
    private bool IsRation_OP;
    void LateUpdate()
    {
        if (isshake)
        {
            Shaking();
        }
        if (ISRoation)
        {
            RoationStart();
        }
        else if (IsRation_OP)
        {
            Ration_OP();
        }
        else
        {
            follow();
        }
        if (IsShake_Obstacle)
        {
            Shake_Obscale();
        }
        // Tilting runs only while neither orbit mode is active, either while a turn is held or
        // until the return to the starting tilt completes.
        if ((IsStartRoation && (!ISRoation) && !IsRation_OP) || (!IsStartRoation && !IsRecover && !ISRoation && !IsRation_OP))
        {
            this.CameraSwing();
        }
    }

    private void follow()
    {
        // With no target the camera stays where it is this frame.
        if (!target)
        {
            FindTarget();
            return;
        }
        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        float wantedDistance = distance;
        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // The distance eases toward distance at distanceDamping per second, so after the sweep
        // fixes it at 9.3 it drifts back to the configured value, e.g. 10.5 for cars 12 and 13.
        currentDistance = Mathf.Lerp(currentDistance, wantedDistance, distanceDamping * Time.deltaTime);
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Position is rebuilt from the target every frame; only the yaw angle, height and distance
        // carry damping between frames.
        transform.position -= currentRotation * Vector3.forward * currentDistance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
    }

    public void StartShake()
    {
        isshake = true;
        timetemp = shaketime;
        timetemp1 = timetemp / 2;
        // The HUD mask fades in over 0.15 seconds; any finish callback from a previous shake is
        // cleared first so it cannot hide the mask mid-flash.
        HudMask.GetComponent<TweenAlpha>().ResetToBeginning();
        HudMask.GetComponent<TweenAlpha>().onFinished.Clear();
        HudMask.GetComponent<TweenAlpha>().duration = 0.15f;
        NGUITools.SetActive(HudMask, true);
        HudMask.GetComponent<TweenAlpha>().Play(true);
    }

    private void Shaking()
    {
        timetemp -= Time.deltaTime;
        if (timetemp < 0)
        {
            isshake = false;
            // When shaketime runs out the mask fades back over 0.35 seconds, and ShakeHide
            // deactivates it at the end; this timer does not move the camera.
            HudMask.GetComponent<TweenAlpha>().duration = 0.35f;
            HudMask.GetComponent<TweenAlpha>().Play(false);
            HudMask.GetComponent<TweenAlpha>().SetOnFinished(ShakeHide);
        }
    }

    private void ShakeHide()
    {
        HudMask.GetComponent<TweenAlpha>().onFinished.Clear();
        NGUITools.SetActive(HudMask, false);
        Debug.Log("ShakeHide");
    }

    public void StartRoation()
    {
        ISRoation = true;
    }

    void RoationStart()
    {
        // The orbit angle grows 0.5 degrees per frame with no end, and the distance closes from
        // -10 to about -3 at 0.1 per frame, taking about 70 frames.
        _angleY += 0.5f;
        if (_posZ < -3)
        {
            _posZ += 0.1f;
        }

        Quaternion roat = Quaternion.Euler(0, _angleY, 0);
        Vector3 pos = roat * (new Vector3(0, 1, _posZ)) + _targetTrans.position;
        _camTrans.rotation = roat;
        _camTrans.position = pos;
    }

    public void StartRoation(bool IsRight, float Scale)
    {
        IsStartRoation = true;
        if (!IsRight)
        {
            // Same left/right rule as the turn tilt elsewhere, here with 12.5 degrees.
            TargetRoation = Quaternion.Euler(CameraInitEuler.x, CameraInitEuler.y, CameraInitEuler.z + 1 * Roation_ZMax);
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
    }

    public void BossShow()
    {
        // A Ypostion of 0 is treated as unset and leaves the camera height unchanged.
        if(Ypostion!=0)
        transform.position = new Vector3(transform.position.x, Ypostion, transform.position.z);
    }

    public void CameraSwing()
    {
        if (GameStop) return;
        if (IsStartRoation)
        {
            transform.localRotation = Quaternion.Slerp(transform.localRotation, TargetRoation, Time.deltaTime * RoationSpeed);
        }
        else if (!IsRecover)
        {
            transform.localRotation = Quaternion.Slerp(transform.localRotation, CameraInitRoation, Time.deltaTime * RecoverSpeed);
            // Recovery ends once the Z angle is within 0.001 degrees of the starting tilt; until
            // then LateUpdate keeps calling this method.
            if (Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.z, CameraInitEuler.z)) <= 0.001f)
            {
                IsRecover = true;
            }
        }
    }

    public void ShakeStart_obstacle()
    {
        IsShake_Obstacle = true;
        shaketime_obstacletemp = shaketime_obstacle;
    }
    public void ShakeStop_obstacle()
    {
        IsShake_Obstacle = false;
    }
    void Shake_Obscale()
    {
        shaketime_obstacletemp -= Time.deltaTime;
        // The jolt lasts 0.05 seconds. In the first half, X eases toward 3 units left and in the
        // second half toward 3 units right, each frame covering Time.deltaTime*5 of that gap
        // (about 0.25 units at 60 fps).
        if (shaketime_obstacletemp > shaketime_obstacle / 2)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, transform.position.x - 3, Time.deltaTime*5), transform.position.y, transform.position.z);
        }
        else if (shaketime_obstacletemp >= 0)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, transform.position.x + 3, Time.deltaTime*5), transform.position.y, transform.position.z);
        }
        else
        {
            IsShake_Obstacle = false;

        }
    }

     void Ration_OP()
    {
        // The sweep turns 1 degree per frame from 180, so it lasts 180 frames, viewing the target
        // from the offset (0, 2, -10) rotated by a 12 degree pitch.
        _angleY_OP--;

        Quaternion roat = Quaternion.Euler(12, _angleY_OP, 0);
        Vector3 pos = roat * (new Vector3(0, 2, -10)) + _targetTrans.position;
        // Fixing currentDistance here means follow starts from 9.3 when the sweep ends instead of
        // jumping straight to distance.
        currentDistance = 9.3f;
        _camTrans.rotation = roat;
        _camTrans.position = pos;
        if(_angleY_OP<=0)
        {
            IsRation_OP = false;
        }
    }
    public void SkillOver()
    {
        // Restarting the sweep from 180 also suspends follow and tilting until it completes again.
        _angleY_OP = 180;
        IsRation_OP = true;
    }
}
