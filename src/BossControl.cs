/*
 * Moves a boss along the road ahead of the player's car and keeps it near a set distance in front.
 * init places the boss relative to the player: type boss1 drops in from 50 units above, distcane
 * ahead, and type boss2 starts level with the player. Each FixedUpdate steers the Rigidbody toward
 * the next waypoint target, or straight along +z when there is none, and scales speed by how far
 * the boss is from its wanted gap. Once the entry finishes, it sets BossAI.StartAtk and hides the
 * intro camera.
 */
using UnityEngine;

public class BossControl : MonoBehaviour {
    public enum BossType
    { 
        boss1,
        boss2,
    }
    public BossType bosstype;
    public float boss1postion_Y;
    public float boss1Createspeed;
    /// <summary>
    /// Lane index from -2 to 2, written by BossAI when the boss changes lane.
    /// </summary>
    public int CurtrackIndex;
    public float distcane;
    public float distancefactor;
	public float curspeed;
	public float maxspeed;
    private Car player;
	private Vector3 moveforward;
    [SerializeField]
    private bool GameStop;
    public bool Swerve;
    private float _origalSpeed;
    private Rigidbody rightbody;
    private Vector3 target;
    private MonsterLife life;
    private BossAI ai;
    [SerializeField]
    private Transform Playerpoint;
    [SerializeField]
    private GameObject ShowCamera;
    bool isrun=true;
    void Start()
    {
        // Randomizes the wanted gap once, between distcane and distcane + distancefactor.
        distcane = Random.Range(distcane, distcane + distancefactor);
        moveforward = new Vector3(0, 0, 1);
        if (bosstype == BossType.boss2)
        {
            // Type boss2 starts from speed 2 and takes the player's top speed only once it is far
            // enough ahead.
            maxspeed = 2f;
        }
        else if (bosstype == BossType.boss1)
        {
            // Reads player, so for type boss1 init must have run before Start.
            maxspeed = player._MaxSpeed;
        }
        curspeed = maxspeed;
        // The base speed that the gap-keeping logic scales on each step.
        _origalSpeed = curspeed;
        life = GetComponent<MonsterLife>();
        rightbody = GetComponent<Rigidbody>();
        ai = GetComponent<BossAI>();
        if (Playerpoint == null)
        {
            Playerpoint = transform.Find("Playerpoint");
        }
    }

    
	public void init(){
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
        if (bosstype == BossType.boss2)
        {
            transform.position = new Vector3(0, player.transform.position.y, player.transform.position.z);
        }
        else if (bosstype == BossType.boss1)
        {
            // The scene-placed height is kept as the cruising height the boss descends to.
            boss1postion_Y = transform.position.y;
            transform.position = new Vector3(0, player.transform.position.y+50, player.transform.position.z + distcane);
        }
	}
    void FixedUpdate()
    {
        if (GameStop)
        {
            return;
        }
        // While Swerve is set, this script writes no velocity until StopSwerve clears it.
        if (Swerve)
        {
            return;
        }
        switch (bosstype)
        {
            case BossType.boss1: Boss1Run();
                break;
            case BossType.boss2: Boss2run();
                break;
        }

    }
    private void Boss1Run()
    {
        if (target != Vector3.zero)
        {
            // A zero target means none; otherwise the boss heads straight at the target.
            moveforward = (target - transform.position).normalized;
        }
        else
        {
            moveforward = new Vector3(0, 0, 1);
        }
        rightbody.velocity = moveforward * curspeed;
        if (isrun)
        {
            // Entry descent: Slerp toward the cruising height. Within 0.5 units the boss counts as
            // landed and its attack cycle starts.
            transform.position = Vector3.Slerp(transform.position, new Vector3(transform.position.x, boss1postion_Y, transform.position.z), Time.deltaTime * boss1Createspeed);
            if (Mathf.Abs(transform.position.y - boss1postion_Y) <= 0.5f)
            {
                isrun = false;
                ai.StartAtk = true;
                cameraHide();
            }
        }
        // Inside the band from distcane to distcane + 5 ahead of the player, the base speed is
        // kept and the step ends.
        if (transform.position.z > player.transform.position.z + distcane)
        {
            if (transform.position.z < player.transform.position.z + distcane + 5)
            {
                curspeed = _origalSpeed;
                return;
            }
        }

        if (transform.position.z > player.transform.position.z + distcane + 5)
        {
            // Too far ahead: speed falls linearly to zero at 20 units past the band. 10 past gives
            // 1 - 0.5 = 0.5 of the base speed.
            float temp = (transform.position.z - (player.transform.position.z + distcane + 5)) / 20;
            temp = 1 - temp;
            if (temp < 0)
            {
                temp = 0;
            }
            curspeed = _origalSpeed * temp;


        }
        else
        {
            // Behind the band: speed rises by 1/20 for each unit short, so 10 units short gives
            // 1.5 times the base speed. A negative result maps to 1.2.
            float temp = (player.transform.position.z + distcane - transform.position.z) / 20;
            temp = 1 + temp;
            if (temp < 1)
            {
                temp = 1.2f;
            }

            curspeed = _origalSpeed * temp;
            // HudHide on the MonsterLife is called on every step the boss trails its band.
            life.HudHide();
        }
    }
    /// <summary>
    /// Same waypoint steering and gap-keeping as Boss1Run; only the entry differs.
    /// </summary>
    private void Boss2run()
    {
        if (target != Vector3.zero)
        {
            moveforward = (target - transform.position).normalized;
        }
        else
        {
            moveforward = new Vector3(0, 0, 1);
        }
        rightbody.velocity = moveforward * curspeed;
        if (isrun)
        {
            // The entry ends once the boss is at least distcane ahead of the player. From then on
            // the player's top speed becomes its base speed.
            if (Mathf.Abs(transform.position.z - player.transform.position.z) >= distcane)
            {
                if (transform.position.z > player.transform.position.z)
                {
                    maxspeed = player._MaxSpeed;
                    curspeed = maxspeed;
                    _origalSpeed = curspeed;
                    isrun = false;
                    ai.StartAtk = true;
                    cameraHide();
                }
            }
        }
        if (transform.position.z > player.transform.position.z + distcane)
        {
            if (transform.position.z < player.transform.position.z + distcane + 5)
            {
                curspeed = _origalSpeed;
                return;
            }
        }

        if (transform.position.z > player.transform.position.z + distcane + 5)
        {
            float temp = (transform.position.z - (player.transform.position.z + distcane + 5)) / 20;
            temp = 1 - temp;
            if (temp < 0)
            {
                temp = 0;
            }
            curspeed = _origalSpeed * temp;


        }
        else
        {
            float temp = (player.transform.position.z + distcane - transform.position.z) / 20;
            temp = 1 + temp;
            if (temp < 1)
            {
                temp = 1.2f;
            }

            curspeed = _origalSpeed * temp;
            life.HudHide();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only waypoint triggers change the target. Any other trigger just reapplies the height
        // pin below.
        if (other.tag == "waypoint")
        {
            target = other.GetComponent<WayPoint>().GetNextpoint();
        }
        if (target != Vector3.zero)
        {
            if (bosstype == BossType.boss2)
            {
                // The target's height is pinned to the boss's own height (boss2) or the cruising
                // height (boss1), so steering stays level.
                target = new Vector3(target.x, transform.position.y, target.z);
            }
            else if (bosstype == BossType.boss1)
            {
                target = new Vector3(target.x, boss1postion_Y, target.z);
            }
        }
    }
    public void GameStopState(bool State)
    {
        GameStop = State;
        if (GameStop)
        {
            // Pausing zeroes the velocity; after resuming, the next FixedUpdate sets it again.
            GetComponent<Rigidbody>().velocity = moveforward * 0; 
        }
    }

    /// <summary>
    /// 解锁转向
    /// </summary>
    public void StopSwerve()
    {
        Swerve = false;
    }
    public Transform GetPlayerpoint()
    {
        return Playerpoint;
    }

    public void CamerShow()
    {
        ShowCamera.SetActive(true);
    }
    private void cameraHide()
    {
        ShowCamera.SetActive(false);
        CenterFPU.Getinstance.bosstiphide();
    }
}
