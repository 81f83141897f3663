using UnityEngine;

/// <summary>
/// Moves a monster and keeps it a set distance ahead of the player by scaling its speed, as
/// BossControl does for a boss. It runs straight along +z in its lane (curTrackIndex); in a curve
/// (SwerveState(true)) it heads for the waypoints it passes.
/// </summary>
public class MonsterControl : MonoBehaviour {
    public int curTrackIndex;
    [SerializeField]
    private float distcane;
    [SerializeField]
    private float distancefactor;
    public float curspeed;
    private Car player;
    private Vector3 moveforward;
    [SerializeField]
    private bool GameStop;
    private bool Swerve;
    private float _origalSpeed;
    private Rigidbody rightbody;
    private Vector3 target;
    [SerializeField]
    private Transform Playerpoint;
    void Start()
    {
        // The gap is randomised once per monster, between distcane and distcane + distancefactor.
        distcane = Random.Range(distcane, distcane + distancefactor);
        moveforward = new Vector3(0, 0, 1);
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
        curspeed = player._MaxSpeed;
        _origalSpeed = curspeed;
        rightbody = GetComponent<Rigidbody>();
        if (Playerpoint == null)
        {
            Playerpoint = transform.Find("Playerpoint");
        }
    }

    void FixedUpdate()
    {
        if (GameStop)
        {
            return;
        }
        if (Swerve && target != Vector3.zero)
        {
            moveforward = (target - transform.position).normalized;
        }
        else
        {
            moveforward = new Vector3(0, 0, 1);
        }
        rightbody.velocity = moveforward * curspeed;
        // Inside the 5-unit band just beyond the gap it runs at its base speed; ahead of the band
        // the speed drops to zero over 20 units, behind the gap it rises by 1/20 per unit of lag.
        float gap = transform.position.z - (player.transform.position.z + distcane);
        if (gap > 5)
        {
            float temp = 1 - (gap - 5) / 20;
            if (temp < 0)
            {
                temp = 0;
            }
            curspeed = _origalSpeed * temp;
        }
        else if (gap > 0)
        {
            curspeed = _origalSpeed;
        }
        else
        {
            curspeed = _origalSpeed * (1 - gap / 20);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "waypoint")
        {
            target = other.GetComponent<WayPoint>().GetNextpoint();
            // The monster keeps its own height.
            if (target != Vector3.zero)
            {
                target = new Vector3(target.x, transform.position.y, target.z);
            }
        }
    }

    /// <summary>
    /// true: a curve is ahead or entered, the waypoints steer; false: the curve is left, straight on.
    /// </summary>
    public void SwerveState(bool flag)
    {
        Swerve = flag;
        if (!flag)
        {
            target = Vector3.zero;
        }
    }

    public void GameStopState(bool State)
    {
        GameStop = State;
        if (GameStop)
        {
            // FixedUpdate returns early while stopped, so velocity is cleared here.
            GetComponent<Rigidbody>().velocity = moveforward * 0;
        }
    }

    public Transform GetPlayerpoint()
    {
        return Playerpoint;
    }
}
