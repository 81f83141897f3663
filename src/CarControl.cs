/*
 * Drives the player's car along a lane-based track: taps and swipes become one of several movement
 * modes held in boolean flags, and each frame the active mode sets the Rigidbody velocity and
 * position. Awake cuts the equipment list down to the chosen car, rider and weapon and works out
 * bullet damage. Start caches speeds and camera distance and turns input on after a four-second
 * delay. FingerTouchJuge sets targets and flags, PlayerMove reads them in a fixed priority order
 * and clears them once a target is reached, and trigger callbacks supply the next path point.
 * Public methods such as Setpoint, Setenemypoint, GameStopState and JieSuanState let other code
 * set targets, pause the car or settle the run, and CenterFPU is told about lane changes, camera
 * moves and distance.
 */
using UnityEngine;

public class CarControl : MonoBehaviour
{
    //Gameobject
    private Transform _carTransform;//主角
    private Transform _carmesh;
    private Transform _playermesh;
    /// <summary>
    /// Spawn point on the weapon; Awake moves its grandparent under the car mesh so the weapon
    /// tilts with the car.
    /// </summary>
    private Transform weaopn1postion;
    private Transform weaopn2postion;

    private GameObject shot1;
    private GameObject shot2;

    /// <summary>
    /// Hidden bullet templates found on the weapon; StartATK clones them and places each clone
    /// where its template sits.
    /// </summary>
    private GameObject zidantemp1;
    private GameObject zidantemp2;

    [SerializeField]
    private Transform leftangle;//玩家车胎转向左边的角度
    [SerializeField]
    private Transform rightangle;//玩家车胎转向右边的角度
    [SerializeField]
    private Transform centerangle;//玩家车胎转向中间的角度

    [SerializeField]
    private Transform playerleftangle;//玩家车胎转向左边的角度
    [SerializeField]
    private Transform playerrightangle;//玩家车胎转向右边的角度
    [SerializeField]
    private Transform playercenterangle;//玩家车胎转向中间的角度
    [SerializeField]
    private float _curspeed;//当前速度
    /// <summary>
    /// Side flags of a sideways move; PlayerMove uses them to decide when a move has reached its
    /// target x and which tilt pose the meshes ease toward.
    /// </summary>
    private bool isrightmove;
    private bool isleftmpove;
    /// <summary>
    /// When true, swipes change lane by steering to a waypoint's neighbouring point; when false
    /// they slide straight to the lane centre at curtrackindex times Trackwigth.
    /// </summary>
    public bool CanSwerve;

    //Data
    private Car _car;

    /// <summary>
    /// Accumulated in PlayerMove and sent to CenterFPU as a truncated int.
    /// </summary>
    private float traveldistance;//车行驶的距离

    public float f1 = 0.0f;

    public float rollspeedFactor;//车胎滚动速度系数

    public float AtkSucesstime;
    /// <summary>
    /// Countdown to the next shot pair; reloaded from AtkSucesstime when it reaches zero.
    /// </summary>
    private float AtkSucesstimetimp;

    private Vector3 moveforward;

    private bool GameStop;
    /// <summary>
    /// Pose snapshot taken by GameStopState and restored by PostionRecover.
    /// </summary>
    private Vector3 CurPostion;
    private Quaternion CurRoation;

    [SerializeField]
    private GameObject[] equips;

    Vector3 Zidanmoveforward;

    /// <summary>
    /// Damage carried by every bullet, worked out once in Awake.
    /// </summary>
    private int hurt;

    public Rigidbody rigidbody;//物理刚体组件
    /// <summary>
    /// Unit heading used by enemy dashes, follow mode and path following; recomputed toward the
    /// enemy or toward the next path point.
    /// </summary>
    private Vector3 moveDirction;

    /// <summary>
    /// Mode flags checked in PlayerMove in this priority: IsMoveToEnemy, IsMoveToPoint, Canfollow,
    /// IsToWayPoint, a non-zero autopathpoint, isJieSu, then plain forward driving.
    /// </summary>
    private bool IsMoveToPoint;
    private bool IsMoveToEnemy;
    private Transform enemypoint;
    private bool Canfollow;
    private bool IsJieSuan;
    private Vector3 targetpoint;
    /// <summary>
    /// Next path point with y flattened to the car's height; Vector3.zero means no path, and the
    /// code checks for it before following.
    /// </summary>
    private Vector3 autopathpoint;
    private WayPoint waypoint;
    /// <summary>
    /// Base speed taken from Car._MaxSpeed; dashes and the end sprint use twice this, path
    /// following uses 1.1 times.
    /// </summary>
    private float origalSpeed;
    public GameObject _speedEffect;

    public SmoothFollow _sf;
    /// <summary>
    /// Camera follow distance at start; tripled during an enemy dash and restored in most other
    /// modes.
    /// </summary>
    private float _sfDistace;

    private float HorizontalRoationFactor = 2;
    [SerializeField]
    private float Saidaowigth;

    [SerializeField]
    private GameObject wudihudun;
    public bool isinit = false;

    private bool isJieSu = false;

    private Ray ray;
    private RaycastHit hit;

    public bool IsCarRoationRecover;
    /// <summary>
    /// Width of one lane; lane n is centred at x = n * 3.2, and the index is held in -2..2, so the
    /// centres run from -6.4 to 6.4.
    /// </summary>
    private float Trackwigth = 3.2f;
    /// <summary>
    /// Positions from the previous check, used by IsBlock and IsBlock_X to see that the car has
    /// stopped advancing.
    /// </summary>
    private float LastPostion_Z;
    private float LastPostion_X;
    private int curtrackindex;
    /// <summary>
    /// Screen position where a swipe started, set when a press hits no enemy or boss.
    /// </summary>
    private Vector2 fristpoint;
    private bool isleftslider;
    private bool IsSidetracked;
    public bool IsgreenHand;
    /// <summary>
    /// Target x for lane slides and for the drift back to a lane centre during recovery.
    /// </summary>
    private float Sidetracked_X;
    /// <summary>
    /// Two phases of a swerve lane change: IsToWayPoint lasts until the car's trigger reaches the
    /// target waypoint, and IsToWayPoint_x lasts only until x passes WayPointPostion_X.
    /// </summary>
    private bool IsToWayPoint;
    private bool IsToWayPoint_x;
    private Vector3 WayPointPostion;
    private float WayPointPostion_X;

    /// <summary>
    /// Poses tilted 20 degrees either way about local X from the meshes' starting angles, built in
    /// Start.
    /// </summary>
    private Quaternion LeftAngle_Curve_Car;
    private Quaternion RightAngle_Curve_Car;
    private Quaternion LeftAngle_Curve_Player;
    private Quaternion RightAngle_Curve_Player;
    /// <summary>
    /// While either flag is set and no side move is active, the meshes are not eased back to the
    /// centre pose.
    /// </summary>
    private bool IsRoation_Curve;
    private bool RoationAngelByHand_Curve;
    void Awake()
    {
        GameStop = true;
        // The damage bonuses compound and truncate: a base Hurt of 100 becomes 100 + 20 = 120 with
        // the item, then 120 + 6 = 126 with the all-attribute bonus.
        Player p = Player.GetInstance();
        Zidanmoveforward = new Vector3(0, 0, 1);
        hurt = p.Hurt;
        if (p.item2xiaogouhave)
        {
            hurt += (int)(hurt * 0.2f);
        }
        if (p.ALLAttributeAdd)
        {
            hurt += (int)(hurt * 0.05f);
        }
        // Keeps only the equipment whose name equals the player's car, rider or weapon id and
        // destroys the rest; if one object matches two ids, the rider branch takes it first.
        for (int i = 0; i < equips.Length; i++)
        {
            if (equips[i].name == p.carid.ToString() || equips[i].name == p.chaorenid.ToString() || equips[i].name == p.weaponid.ToString())
            {
                if (equips[i].name == p.chaorenid.ToString())
                {
                    _playermesh = equips[i].transform;
                    _playermesh.GetComponent<Animator>().SetBool("run", true);
                }
                else if (equips[i].name == p.carid.ToString())
                {
                    _carmesh = equips[i].transform;
                    // Moves the car's child named Quad onto this object, and nests the speed
                    // effect under the car mesh so it follows the car's tilt.
                    _carmesh.transform.Find("Quad").parent = transform;
                    _speedEffect.transform.parent=_carmesh.transform;
                }
                else if (equips[i].name == p.weaponid.ToString())
                {
                    // Looks up fixed child names on the weapon; when Find returns null for one of
                    // them, the .gameObject access that follows throws.
                    weaopn1postion = equips[i].transform.Find("02");
                    weaopn2postion = equips[i].transform.Find("03");
                    zidantemp1 = equips[i].transform.Find("zidan1").gameObject;
                    zidantemp2 = equips[i].transform.Find("zidan2").gameObject;
                    shot1 = equips[i].transform.Find("shoot1").gameObject;
                    shot2 = equips[i].transform.Find("shoot2").gameObject;
                }
            }
            else
            {
                Destroy(equips[i]);
            }
        }
        // The array is dropped once pruning is done; later code only uses the cached transforms.
        equips = null;
        GameStop = false;
        // Needs both a matching weapon and a matching car from the loop above, because it
        // dereferences the transforms they set.
        weaopn1postion.transform.parent.parent = _carmesh.transform;
        // Falls back to a child named wudi_hudun when no shield is assigned in the inspector.
        if (wudihudun == null)
        {
            wudihudun = transform.Find("wudi_hudun").gameObject;
        }
    }
    // Use this for initialization
    void Start()
    {
        _carTransform = gameObject.transform;
        _car = GetComponent<Car>();
        moveforward = new Vector3(0, 0, 1);
        // _curspeed and origalSpeed both start at Car._MaxSpeed; every mode later scales from
        // origalSpeed.
        _curspeed = _car._MaxSpeed;
        origalSpeed = _curspeed;
        moveDirction = moveforward;
        IsMoveToEnemy = false;
        IsMoveToPoint = false;
        // Without an inspector reference, the camera is found by its scene path.
        if (_sf == null)
        {
            _sf = GameObject.Find("GamMange_Tracks/Main Camera").GetComponent<SmoothFollow>();
        }
        _speedEffect.SetActive(false);
        // Stored before any mode changes the distance, so it is the base that every reset goes
        // back to.
        _sfDistace = _sf.distance;
        if (rigidbody == null)
        {
            rigidbody = GetComponent<Rigidbody>();
        }
        // Touch input stays off until init runs four seconds later, because Update checks isinit
        // before reading input.
        Invoke("init", 4);

        // Built from the meshes' local angles at start; plus and minus 20 on X give the two curve
        // poses.
        LeftAngle_Curve_Car = Quaternion.Euler(_carmesh.transform.localEulerAngles.x + 20f, _carmesh.transform.localEulerAngles.y, _carmesh.transform.localEulerAngles.z);
        RightAngle_Curve_Car = Quaternion.Euler(_carmesh.transform.localEulerAngles.x - 20f, _carmesh.transform.localEulerAngles.y, _carmesh.transform.localEulerAngles.z);
        LeftAngle_Curve_Player = Quaternion.Euler(_playermesh.transform.localEulerAngles.x + 20f, _playermesh.transform.localEulerAngles.y, _playermesh.transform.localEulerAngles.z);
        RightAngle_Curve_Player = Quaternion.Euler(_playermesh.transform.localEulerAngles.x - 20f, _playermesh.transform.localEulerAngles.y, _playermesh.transform.localEulerAngles.z);
    }

    void init()
    {
        isinit = true;
    }

    void inittemp()
    {
        _playermesh.transform.localScale = Vector3.one;
    }
    void OnTriggerEnter(Collider other)
    {

        // Player waypoints only update the next path point; they do not replace the stored
        // WayPoint used for lane changes.
        if (other.tag == "Playerwaypoint")
        {
            autopathpoint = other.GetComponent<WayPoint>().GetNextpoint();
            // A zero result means the waypoint has no next point, so the zero is kept as the
            // no-path value.
            if (autopathpoint != Vector3.zero)
            {
                // Flattens y to the car's height so the heading computed toward the point stays
                // horizontal.
                autopathpoint = new Vector3(autopathpoint.x, transform.position.y, autopathpoint.z);
            }
        }
        else if (other.tag == "waypoint")
        {
            // Outside a swerve lane change, each waypoint trigger advances the path and stores the
            // WayPoint for later left and right lookups.
            if (!IsToWayPoint)
            {
                autopathpoint = other.GetComponent<WayPoint>().GetNextpoint();
                if (autopathpoint != Vector3.zero)
                {
                    autopathpoint = new Vector3(autopathpoint.x, transform.position.y, autopathpoint.z);
                    waypoint = other.GetComponent<WayPoint>();
                }
            }
            else
            {
                // During a swerve lane change, only the target waypoint or one further along z
                // ends it; earlier triggers are ignored so the car keeps heading for the new lane.
                if (other.transform.position == WayPointPostion || other.transform.position.z > WayPointPostion.z)
                {
                    IsToWayPoint = false;
                    isrightmove = false;
                    isleftmpove = false;
                    IsToWayPoint_x = false;
                    autopathpoint = other.GetComponent<WayPoint>().GetNextpoint();
                    if (autopathpoint != Vector3.zero)
                    {
                        autopathpoint = new Vector3(autopathpoint.x, transform.position.y, autopathpoint.z);
                        waypoint = other.GetComponent<WayPoint>();
                    }
                }
            }

        }
    }
    void AutoATK()
    {
        // Fires on its cooldown only when CenterFPU allows auto attack; otherwise both muzzle
        // effects are hidden.
        if (CenterFPU.Getinstance.CanAutoATK())
        {
            StartATK();
        }
        else
        {
            shot1.SetActive(false);
            shot2.SetActive(false);
        }
    }

    void EffectStop()
    {
        _speedEffect.SetActive(false);
    }
    void StartATK()
    {
        // Counts down by frame time and reloads at zero, so an AtkSucesstime of 0.5 gives one pair
        // about every half second at any frame rate.
        AtkSucesstimetimp -= Time.deltaTime;
        if (AtkSucesstimetimp <= 0)
        {
            AtkSucesstimetimp = AtkSucesstime;
            // Clones the hidden templates and activates the clones, leaving the templates in place
            // for the next shot.
            GameObject g1 = Instantiate(zidantemp1);
            GameObject g2 = Instantiate(zidantemp2);
            g1.SetActive(true);
            g2.SetActive(true);
            g1.transform.position = zidantemp1.transform.position;
            g2.transform.position = zidantemp2.transform.position;
            Zidanmoveforward = transform.forward;
            // Bullets aim at "Enemy" along moveforward, at 100 above the car's maximum speed, and
            // carry hurt as damage.
            g2.GetComponent<EffectATK>().Init("Enemy", moveforward, _car._MaxSpeed + 100, hurt, 0.3f);
            g1.GetComponent<EffectATK>().Init("Enemy", moveforward, _car._MaxSpeed + 100, hurt, 0.3f);
            g1.transform.position = new Vector3(zidantemp1.transform.position.x, zidantemp1.transform.position.y, zidantemp1.transform.position.z);
            g2.transform.position = new Vector3(zidantemp2.transform.position.x, zidantemp2.transform.position.y, zidantemp2.transform.position.z);
            Player.GetInstance().AudioPlay("chaorensheji");
        }
    }
    public void SwerveStateUpdate(bool flag)
    {
        CanSwerve = flag;
        // Turning swerving off cancels any waypoint lane change and starts the recovery in
        // PlayerMove, which turns the car back to +Z and drifts it to the centre of lane
        // curtrackindex; index -1 gives x -3.2.
        if (!flag)
        {
            moveforward = new Vector3(0, 0, 1);
            IsCarRoationRecover = true;
            Sidetracked_X = curtrackindex * Trackwigth;
            IsToWayPoint = false;
            IsToWayPoint_x = false;
            IsRoation_Curve = false;
            RoationAngelByHand_Curve = false;
            _speedEffect.SetActive(false);
        }
    }
    public void normalAtk()
    {
        shot1.SetActive(true);
        shot2.SetActive(true);
    }
    public void StopNormalatk()
    {
        shot1.SetActive(false);
        shot2.SetActive(false);
        // Zeroing the countdown makes the next StartATK call fire at once.
        AtkSucesstimetimp = 0;
    }
    public void GameStopState(bool State, params string[] args)
    {
        GameStop = State;
        // A pause with no arguments snapshots the pose for PostionRecover; passing "stop" as the
        // first argument also zeroes the velocity.
        if (State && args.Length <= 0)
        {
            CurPostion = transform.position;
            CurRoation = transform.rotation;
        }
        if (args.Length > 0 && State && args[0].ToString() == "stop")
        {
            rigidbody.velocity = moveforward * 0;
        }
    }
    public void JieSuanState(bool state)
    {
        IsJieSuan = state;
        // Entering settlement clears the movement targets and stops CenterFPU's side move;
        // PlayerMove sets no velocity while IsJieSuan is true, though the mesh tilt easing still
        // runs.
        if (IsJieSuan)
        {
            Recover();
            CenterFPU.Getinstance.StopMove();
            isJieSu = false;
            _speedEffect.SetActive(false);
        }
    }

    public void GameOver()
    {
        // Sets the end-sprint flag, which blocks touch input in Update and selects the
        // double-speed straight run in PlayerMove when no other mode or path point is active.
        isJieSu = true;
        _curspeed = origalSpeed * 2;
    }
    public void StartMove()
    {
        GameStop = false;
        Stopmove();
    }
    void Stopmove()
    {
        GameStop = true;
        GetComponent<Rigidbody>().velocity = 0 * moveforward;
        CenterFPU.Getinstance.Cameraswitch(2); 
    }
    public void PostionRecover()
    {
        transform.position = CurPostion;
        transform.rotation = CurRoation;
    }
    public void PostionInZero()
    {
        transform.position = Vector3.zero;
    }
    public void wudihudunOpen()
    {
        wudihudun.SetActive(true);
    }
    public void wudihudunClose()
    {
        wudihudun.SetActive(false);
    }

   
    public void Recover()
    {
        // Clears the enemy dash, lane slide, follow mode and both side flags, then stops
        // CenterFPU's side move and obstacle camera shake; path following and waypoint lane
        // changes are left as they are.
        IsMoveToPoint = false;
        IsMoveToEnemy = false;
        Canfollow = false;
        isrightmove = false;
        isleftmpove = false;
        CenterFPU.Getinstance.StopMove();
        CenterFPU.Getinstance.CameraShakeStop_Obscale();
        shot1.SetActive(false);
        shot2.SetActive(false);
    }

    //限制之前的路线已经被堵死
    void IsBlock()
    {
        // Called every other frame while moving; if z advanced less than 0.1 since the previous
        // check, the car counts as blocked and Recover cancels its targets. At speed 30 and 60
        // frames per second, two frames cover about 1 unit, well above the limit.
        if (transform.position.z - LastPostion_Z < 0.1f)
        {
            Recover();
        }
        LastPostion_Z = transform.position.z;
    }
    void IsBlock_X()
    { 
        // During an enemy dash, x changing by under 0.001 between checks means the sideways dash
        // is stuck, so the dash ends and the car switches to following the enemy.
        if (Mathf.Abs(transform.position.x - LastPostion_X) < 0.001f)
        {
            IsMoveToEnemy = false;
            Canfollow = true;
            isleftmpove = false;
            isrightmove = false;
        }
        LastPostion_X = transform.position.x;
    }

    public void Setpoint(Vector3 p,bool isright)
    {
        // Starts a lane slide to p.x; isright picks the side flag that PlayerMove uses to stop at
        // Sidetracked_X.
        IsMoveToPoint = true;
        IsMoveToEnemy = false;
        Sidetracked_X = p.x;
        isrightmove = isright;
        if (isright)
        {
            isleftmpove = false;
        }
        else
        {
            isleftmpove = true;   
        }
    }

    public void Setenemypoint(Transform t)
    { 
        // Same dash setup as a tap on an enemy, but the side comes from the stored hit of the most
        // recent raycast, and the value passed to CenterFPU is the z distance to that hit divided
        // by Saidaowigth.
        IsMoveToPoint = false;
        IsMoveToEnemy = true;
        enemypoint = t;
        targetpoint = new Vector3(enemypoint.position.x, transform.position.y, enemypoint.position.z);
        moveDirction = (targetpoint - transform.position).normalized;
        _curspeed = origalSpeed * 2;
        _speedEffect.SetActive(true);
        Invoke("EffectStop", 1);
        _sf.distance = _sfDistace * 3;
        if (hit.point.x > transform.position.x)
        {
            isrightmove = true;
            isleftmpove = false;
            CenterFPU.Getinstance.RightMove((Mathf.Abs(hit.point.z - transform.position.z)) / Saidaowigth);
        }
        else
        {
            isleftmpove = true;
            isrightmove = false;
            CenterFPU.Getinstance.LeftMove((Mathf.Abs(hit.point.z - transform.position.z)) / Saidaowigth);
        }
        Canfollow = false;
    }

    void Update()
    {
        // Input is read only outside novice mode, after the delayed init and before the end
        // sprint; movement runs every frame regardless.
        if (!IsgreenHand && isinit && !isJieSu)
        {
            FingerTouchJuge();
        }
        PlayerMove();
    }


    void FingerTouchJuge()
    {

        if (!GameStop && !IsJieSuan)
        {
            // A press either targets an enemy under the pointer or, if nothing is hit, starts a
            // swipe that is judged on release.
            if (Input.GetMouseButtonDown(0))
            {
                IsSidetracked = false;
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // The Enemy layer is tried first, and the Boss layer only if nothing on the Enemy
                // layer is hit.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Enemy")))
                {

                    // Only targets ahead of the car and less than 50 units further along z are
                    // accepted; a press on any other target does nothing.
                    if (hit.point.z > transform.position.z)
                    {
                        //无视后面的敌人
                        if (hit.point.z - transform.position.z < 50)
                        {
                            IsMoveToPoint = false;
                            IsMoveToEnemy = true;
                            // The collider's tag picks which component supplies the point the car
                            // dashes to.
                            if (hit.collider.tag == "Enemy")
                            {
                                enemypoint = hit.collider.GetComponent<MonsterControl>().GetPlayerpoint();
                            }
                            else if (hit.collider.tag == "Boss")
                            {
                                enemypoint = hit.collider.GetComponent<BossControl>().GetPlayerpoint();
                            }
                            else if (hit.collider.tag == "MonsterGreenhand")
                            {
                                enemypoint = hit.collider.GetComponent<GreenHand_Monster>().GetPlayerpoint();
                            }
                            if (enemypoint != null)
                            {
                                // The target's lane index is copied so that later swipes count
                                // lanes from the enemy's lane.
                                curtrackindex = hit.collider.GetComponent<MonsterControl>().curTrackIndex;

                                CenterFPU.Getinstance.CurTrackIndex_player = curtrackindex;

                                targetpoint = new Vector3(enemypoint.position.x, transform.position.y, enemypoint.position.z);
                                moveDirction = (targetpoint - transform.position).normalized;
                                // A dash runs at double base speed, shows the speed effect for one
                                // second and pulls the camera back to three times its distance.
                                _curspeed = origalSpeed * 2;
                                _speedEffect.SetActive(true);
                                Invoke("EffectStop", 1);

                                _sf.distance = _sfDistace * 3;
                                // The side flag decides when the dash ends: PlayerMove stops it
                                // once x reaches targetpoint.x from this side.
                                if (hit.point.x > transform.position.x)
                                {
                                    isrightmove = true;
                                    isleftmpove = false;
                                    CenterFPU.Getinstance.RightMove(1f);
                                }
                                else
                                {
                                    isleftmpove = true;
                                    isrightmove = false;
                                    CenterFPU.Getinstance.LeftMove(1f);
                                }
                                Player.GetInstance().AudioPlay("chaorenyidong");
                                Canfollow = false;
                            }
                        }
                    }
                }
                else if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Boss")))
                {
                    // Boss-layer hits repeat the enemy setup but take the lane index from
                    // BossControl.
                    if (hit.point.z > transform.position.z)
                    {
                        //无视后面的敌人
                        if (hit.point.z - transform.position.z < 50)
                        {
                            IsMoveToPoint = false;
                            IsMoveToEnemy = true;
                            if (hit.collider.tag == "Enemy")
                            {
                                enemypoint = hit.collider.GetComponent<MonsterControl>().GetPlayerpoint();
                            }
                            else if (hit.collider.tag == "Boss")
                            {
                                enemypoint = hit.collider.GetComponent<BossControl>().GetPlayerpoint();
                            }
                            if (enemypoint != null)
                            {
                                curtrackindex = hit.collider.GetComponent<BossControl>().CurtrackIndex;
                                CenterFPU.Getinstance.CurTrackIndex_player = curtrackindex;
                                targetpoint = new Vector3(enemypoint.position.x, transform.position.y, enemypoint.position.z);
                                moveDirction = (targetpoint - transform.position).normalized;
                                _curspeed = origalSpeed * 2;
                                _speedEffect.SetActive(true);
                                Invoke("EffectStop", 1);
                                _sf.distance = _sfDistace * 3;
                                if (hit.point.x > transform.position.x)
                                {
                                    isrightmove = true;
                                    isleftmpove = false;
                                    CenterFPU.Getinstance.RightMove(1f);
                                }
                                else
                                {
                                    isleftmpove = true;
                                    isrightmove = false;
                                    CenterFPU.Getinstance.LeftMove(1f);
                                }
                                Canfollow = false;
                                Player.GetInstance().AudioPlay("chaorenyidong");
                            }
                        }
                    }
                }
                else
                {
                    // Nothing targetable was hit, so the press position is saved as the start of a
                    // swipe.
                    fristpoint = Input.mousePosition;
                    IsSidetracked = true;
                }
            }
            else if (Input.GetMouseButtonUp(0) && IsSidetracked)
            {
                // On release, a swipe is handled only when no lane slide is in progress and, in
                // swerve mode, no sideways waypoint phase is running.
                if (!IsMoveToPoint)
                {
                    if (!IsToWayPoint_x && CanSwerve || !CanSwerve)
                    {
                        // A horizontal travel of at least 10 pixels counts as a swipe; its sign
                        // picks the side.
                        if (Mathf.Abs(Input.mousePosition.x - fristpoint.x) >= 10)
                        {
                            IsMoveToPoint = true;
                            if (Input.mousePosition.x > fristpoint.x)
                            {
                                isrightmove = true;
                                isleftmpove = false;
                                isleftslider = false;
                                Canfollow = false;
                                CenterFPU.Getinstance.RightMove(1f);
                            }
                            else
                            {
                                isleftslider = true;
                                isrightmove = false;
                                isleftmpove = true;
                                Canfollow = false;
                                CenterFPU.Getinstance.LeftMove(1f);
                            }
                            if (!CanSwerve)
                            {
                                // Without swerving, the lane index is worked out again from x: int
                                // truncation toward zero, then rounding away from zero when the
                                // remainder is at least half a lane. At x 5.0, 5.0 / 3.2 truncates
                                // to 1 and 5.0 % 3.2 is 1.8, so the index becomes 2; at x -5.0 it
                                // becomes -2.
                                int i = (int)(transform.position.x / Trackwigth);
                                float wei = transform.position.x % Trackwigth;
                                if (Mathf.Abs(wei) >= 1.6f)
                                {
                                    if (wei > 0)
                                    {
                                        i++;
                                    }
                                    else
                                    {
                                        i--;
                                    }

                                }
                                curtrackindex = i;
                            }
                            
                            // The swipe then moves the index by one lane.
                            if (isleftslider)
                            {
                                curtrackindex--;

                            }
                            else
                            {
                                curtrackindex++;
                            }
                            // Lanes run from -2 to 2; a swipe past the edge clamps the index and
                            // cancels the move, so a right swipe from lane 2 gives 3, which goes
                            // back to 2 with nothing moving.
                            if (curtrackindex > 2)
                            {
                                curtrackindex = 2;
                                IsMoveToPoint = false;
                                isrightmove = false;
                                isleftmpove = false;
                                return;
                            }
                            if (curtrackindex < -2)
                            {
                                curtrackindex = -2;
                                IsMoveToPoint = false;
                                isrightmove = false;
                                isleftmpove = false;
                                CenterFPU.Getinstance.StopMove();
                                return;
                            }
                            // Without swerving, the car slides straight to the new lane centre;
                            // lane 1 gives Sidetracked_X 3.2.
                            if (!CanSwerve)
                            {
                                Sidetracked_X = curtrackindex * Trackwigth;
                                CenterFPU.Getinstance.CurTrackIndex_player = curtrackindex;
                            }
                            else
                            {
                                // In swerve mode the lane change steers to the neighbouring point
                                // of the last stored waypoint instead, through the IsToWayPoint
                                // phases.
                                IsMoveToPoint = false;
                                if (isleftslider)
                                {
                                    if (autopathpoint != Vector3.zero)//当前有路
                                    {
                                        // A zero result means the waypoint has no point on that
                                        // side, and no lane change movement is started.
                                        WayPointPostion = waypoint.GetNextpoint_Left(curtrackindex);
                                        if (WayPointPostion != Vector3.zero)
                                        {
                                            autopathpoint = new Vector3(WayPointPostion.x, transform.position.y, WayPointPostion.z);
                                            IsToWayPoint = true;
                                            IsToWayPoint_x = true;
                                            // The sideways phase ends once x has moved one lane
                                            // width from where the swipe was released.
                                            WayPointPostion_X = transform.position.x - Trackwigth;
                                            CenterFPU.Getinstance.CurTrackIndex_player = curtrackindex;
                                            isleftmpove = true;
                                            isrightmove = false;
                                            RoationAngelByHand_Curve =true;
                                        }
                                    }
                                    else//没路
                                    {
                                        // With no current path, the lane index step is undone so
                                        // the index matches the lane the car stays in.
                                        isleftmpove = false;
                                        isrightmove = false;
                                        CenterFPU.Getinstance.StopMove();
                                        if (isleftslider)
                                        {
                                            curtrackindex++;

                                        }
                                        else
                                        {
                                            curtrackindex--;
                                        }
                                    }

                                }
                                else
                                {
                                    if (autopathpoint != Vector3.zero)//当前有路
                                    {
                                        WayPointPostion = waypoint.GetNextpoint_Right(curtrackindex);
                                        if (WayPointPostion != Vector3.zero)
                                        {
                                            autopathpoint = new Vector3(WayPointPostion.x, transform.position.y, WayPointPostion.z);
                                            IsToWayPoint = true;
                                            IsToWayPoint_x = true;
                                            WayPointPostion_X = transform.position.x + Trackwigth;
                                            CenterFPU.Getinstance.CurTrackIndex_player = curtrackindex;
                                            isleftmpove = false;
                                            isrightmove = true;
                                            RoationAngelByHand_Curve = true;
                                        }
                                    }
                                    else//没路
                                    {
                                        isleftmpove = false;
                                        isrightmove = false;
                                        CenterFPU.Getinstance.StopMove();
                                        if (isleftslider)
                                        {
                                            curtrackindex++;

                                        }
                                        else
                                        {
                                            curtrackindex--;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
    }
    void PlayerMove()
    {
        // While stopped or settling, no mode runs and no velocity is set; only the tilt easing at
        // the end applies.
        if (!GameStop && !IsJieSuan)
        {
            if (IsMoveToEnemy)//主角朝目标移动，属于第一优先
            {
                // Dash toward the enemy point, with the stuck check run every other frame.
                rigidbody.velocity = moveDirction * _curspeed;
                if (Time.frameCount % 2 == 0)
                {
                    IsBlock_X();
                }
            }
            else if (IsMoveToPoint)
            {
                rigidbody.velocity = moveforward * _curspeed;
                // The slide moves x toward Sidetracked_X by a fraction of the gap each frame. At
                // 60 fps the fraction is about 0.33, so going from 0 to 3.2 the first step reaches
                // about 1.07. If x passes the target on the moving side, it is snapped to the
                // target.
                float f = Mathf.Lerp(transform.position.x, Sidetracked_X, Time.deltaTime * 20);
                if (f > Sidetracked_X && isrightmove)
                {
                    f = Sidetracked_X;
                }
                else if (f < Sidetracked_X && isleftmpove)
                {
                    f = Sidetracked_X;
                }
                transform.position = new Vector3(f, transform.position.y, transform.position.z);
            }

            else if (Canfollow) //跟着前方的敌人走
            {
                // If the followed enemy is gone, following ends and the muzzle effects are hidden.
                if (enemypoint == null)
                {
                    Canfollow = false;
                    isrightmove = false;
                    isleftmpove = false;
                    shot1.SetActive(false);
                    shot2.SetActive(false);
                    return;
                }

                _sf.distance = _sfDistace;
                // Heading is recomputed each frame toward the enemy point at the car's height, and
                // shots fire on cooldown.
                moveDirction = (new Vector3(enemypoint.position.x, transform.position.y, enemypoint.position.z) - transform.position).normalized;
                rigidbody.velocity = moveDirction * _curspeed;
                StartATK();
            }
            else if (IsToWayPoint)
            {
                CenterFPU.Getinstance.StopMove();
                _sf.distance = _sfDistace;
                if (IsToWayPoint_x)
                {
                    // Sideways phase of a swerve lane change at base speed: x speed is 0.5 plus
                    // the size of the heading's x, z speed is a fixed 0.2, both times speed. At
                    // speed 20 with a heading x of 0, the velocity is (10, 0, 4).
                    _curspeed = origalSpeed;
                    if (!isleftslider)
                    {
                        rigidbody.velocity = new Vector3(0.5f + Mathf.Abs(moveDirction.x), 0, 0.2f) * _curspeed;
                        RoationAngelByHand_Curve = false;
                    }
                    else
                    {
                        rigidbody.velocity = new Vector3(-0.5f - Mathf.Abs(moveDirction.x), 0, 0.2f) * _curspeed;
                        RoationAngelByHand_Curve = false;
                    }
                    // Ends the sideways phase once x reaches WayPointPostion_X on the moving side;
                    // the car then follows moveDirction until the target waypoint's trigger clears
                    // IsToWayPoint.
                    if (isleftslider && transform.position.x <= WayPointPostion_X || !isleftslider && transform.position.x >= WayPointPostion_X)
                    {
                        isleftmpove = false;
                        isrightmove = false;
                        IsToWayPoint_x = false;
                        RoationAngelByHand_Curve = false;
                    }
                }
                else
                {
                    rigidbody.velocity = moveDirction * _curspeed;
                }
            }
            else if (autopathpoint != Vector3.zero)//当前有路 以下是沿着当前路线走，限制在没有找到敌人和没有移动到其他轨道的情况下
            {
                // Path following at 1.1 times base speed, slowly turning the car to face its
                // heading.
                _curspeed = origalSpeed*1.1f;
                rigidbody.velocity = moveDirction * _curspeed;
                CenterFPU.Getinstance.StopMove();
                _sf.distance = _sfDistace;
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(moveDirction), Time.deltaTime);
            }
            else if (isJieSu)
            {
                // End sprint at double base speed, straight along +Z.
                _curspeed = origalSpeed * 2;
                rigidbody.velocity = moveforward * _curspeed;
            }
            else //没路以及没找到敌人的普通移动
            {
                // Plain driving at base speed along the car's facing, with auto attack.
                _curspeed = origalSpeed;
                _sf.distance = _sfDistace;
                rigidbody.velocity = transform.forward * _curspeed;
                // Recovery after swerving is turned off: rotation eases back to +Z quickly while x
                // drifts to the lane centre slowly.
                if (IsCarRoationRecover)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(moveforward), Time.deltaTime * 10);
                    transform.position = new Vector3(Mathf.Lerp(transform.position.x, Sidetracked_X, Time.deltaTime), transform.position.y, transform.position.z);

                    // Recovery ends once heading is within 0.0001 degrees of +Z and X is within
                    // 0.005 of the lane centre.
                    if (Quaternion.Angle(transform.rotation, Quaternion.LookRotation(moveforward)) <= 0.0001f)
                    {
                        if (Mathf.Abs(transform.position.x - Sidetracked_X) <= 0.005f)
                        {
                            IsCarRoationRecover = false;
                        }
                    }
                }
                // While recovering, the car moves along +Z rather than along its still-turned
                // facing.
                if (!IsCarRoationRecover)
                {
                    rigidbody.velocity = transform.forward * _curspeed;
                }
                else
                {
                    rigidbody.velocity = moveforward * _curspeed;
                }
                CenterFPU.Getinstance.StopMove();
                AutoATK();
            }
            // Completion checks run after the move, for whichever mode was active.
            if (IsMoveToEnemy)
            {
                // The dash ends when x reaches the target's x from the side flagged at the start,
                // then switches to following with the muzzle effects on.
                if (isrightmove && transform.position.x >= targetpoint.x || isleftmpove && transform.position.x <= targetpoint.x)
                {
                    IsMoveToEnemy = false;
                    _curspeed = origalSpeed;
                    _sf.distance = _sfDistace;
                    Canfollow = true;
                    isrightmove = false;
                    isleftmpove = false;
                    shot1.SetActive(true);
                    shot2.SetActive(true);
                    CenterFPU.Getinstance.StopMove();
                }

            }
            else if (IsMoveToPoint)
            {
                // A lane slide counts as done within 0.1 of the target x.
                if (Mathf.Abs(transform.position.x - Sidetracked_X) <= 0.1f)
                {
                    IsMoveToPoint = false;
                    isrightmove = false;
                    isleftmpove = false;
                    _curspeed = origalSpeed;
                    _sf.distance = _sfDistace;
                }
            }
            else if (autopathpoint != Vector3.zero)
            {
                // Heading toward the next path point is refreshed every frame, and a negative z is
                // flipped so the car never drives backward. This also steers the second phase of a
                // swerve lane change, because that phase sets autopathpoint to the waypoint.
                moveDirction = (autopathpoint - transform.position).normalized;
                _sf.distance = _sfDistace;
                if (moveDirction.z < 0)
                {
                    moveDirction.z = -moveDirction.z;
                }
                IsRoation_Curve = false;
            }

            // Distance grows by current speed times f1 on each moving frame.
            traveldistance += _curspeed * f1;//记录主角当前当前距离
            CenterFPU.Getinstance.traveldistanceUpdate((int)traveldistance);
            if (Time.frameCount % 2 == 0)
            {
                IsBlock();
            }
        }
        //管理方向盘的角度与玩家的角度
        if (isrightmove)
        {

            // Meshes ease toward the inspector pose for the current side; with no side flag they
            // return to the centre pose three times faster, unless a curve flag holds them.
            _playermesh.transform.localRotation = Quaternion.Slerp(_playermesh.transform.localRotation, playerrightangle.localRotation, Time.deltaTime * HorizontalRoationFactor);
            _carmesh.transform.localRotation = Quaternion.Slerp(_carmesh.transform.localRotation, rightangle.localRotation, Time.deltaTime * HorizontalRoationFactor);
        }
        else if (isleftmpove)
        {

            _playermesh.transform.localRotation = Quaternion.Slerp(_playermesh.transform.localRotation, playerleftangle.localRotation, Time.deltaTime * HorizontalRoationFactor);
            _carmesh.transform.localRotation = Quaternion.Slerp(_carmesh.transform.localRotation, leftangle.localRotation, Time.deltaTime * HorizontalRoationFactor);
            
        }
        else
        {
            if (!IsRoation_Curve && !RoationAngelByHand_Curve)
            { 
                _playermesh.transform.localRotation = Quaternion.Slerp(_playermesh.transform.localRotation, playercenterangle.localRotation, Time.deltaTime * HorizontalRoationFactor*3);
                _carmesh.transform.localRotation = Quaternion.Slerp(_carmesh.transform.localRotation, centerangle.localRotation, Time.deltaTime * HorizontalRoationFactor * 3);
            }

        }
    }
}
