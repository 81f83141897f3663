/*
 * Runs a boss's repeating attack cycle on five lanes, track indices -2 to 2, spaced 3.2 units
 * apart in x. FixedUpdate counts a timer down. When the timer runs out, attacks are allowed and no
 * lane change is running, it starts the attack animation, picks the player's track and one other
 * track, schedules the projectile spawn and picks a new track for the boss. After AtkContinueTime,
 * recoveMove gives the new track index to BossControl, and FixedUpdate eases the boss across in x.
 * Init must run first, so that the damage value is set and attacks are enabled.
 */
using UnityEngine;
using System.Collections;

public class BossAI : MonoBehaviour {

    /// <summary>
    /// Seconds between attack cycles. The first wait is ATKTime, and later waits are ATKTime plus
    /// AtkContinueTime, because the timer is reset to their sum.
    /// </summary>
    public float ATKTime;
	public	bool StartAtk;
	public Animator manim;
	private Vector3 moveforward;
	private int bossid;
	private float timetemp;
	public float AtkContinueTime=2.1f;
	private bool GameStop;
	[SerializeField]
    private bool CanATK;
	public Transform atkforward;
    public GameObject Shooteffect;
    public float ShootHidetime;
    public float StartEffectAtktime;
    public GameObject zidantest;
    private int AtkValue;
	[SerializeField]
	private int trackindex_player;
	[SerializeField]
	private int trackindex_random1;
    public Transform ATKpoint;
	/// <summary>
	/// Scratch lists of track indices. Each use refills them with -2..2 and removes one track
	/// before a random pick.
	/// </summary>
	ArrayList curtracks=new ArrayList();
	ArrayList trackindexs=new ArrayList();
	[SerializeField]
	private bool StartMove;

	float Movepoint_x;
	void Awake(){
		// The first attack comes ATKTime seconds after attacks are started.
		timetemp=ATKTime;
		moveforward=new Vector3(0,0,1);
        bossid = GetComponent<MonsterLife>().GetId();
	}
	public void Init(float curatkper){
        // Damage comes from the player's table for this monster id, scaled by the stage multiplier
        // and truncated to int: 40 at 1.5 gives 60.
        AtkValue = Player.GetInstance().GetMonsterHurtById(GetComponent<MonsterLife>().GetId());
        AtkValue = (int)(AtkValue * curatkper);
		CanATK=true;
	}
	EffectAtk_Monster EffectAtk_Monstertemp;
	void FixedUpdate () {
 
		if(GameStop||!StartAtk){
			return;
		}
		// The timer keeps falling while attacks are disallowed or a move is running, so the next
		// attack fires on the first step where both conditions clear.
		timetemp-=Time.deltaTime;
		if(timetemp<=0&&!StartMove){

			if(CanATK){
				// Reset to ATKTime + AtkContinueTime, e.g. 3 + 2.1 = 5.1 s. The boss stays on its
				// track for 2.1 s, then moves during the remaining 3 s.
				timetemp=ATKTime+AtkContinueTime;
				manim.SetBool("ATK",true);
				// Clears the ATK animator flag after 0.3 s, so the attack animation is triggered
				// once.
				StartCoroutine(Wait(0.3f,"run"));
				StartCoroutine(Wait(0.3f,"atk"));
                if (Shooteffect != null)
                {
                    Shooteffect.SetActive(true);
                }
                Invoke("shootHide", ShootHidetime);
                Invoke("StartEffectAtk",StartEffectAtktime);
                // The target tracks are fixed now, before StartEffectAtk runs StartEffectAtktime
                // seconds later, so the projectiles aim where the player was when the attack
                // began.
                GetAtkpoint_X();
				for(int i=-2;i<3;i++){
					trackindexs.Add(i);
				}
				// The boss's destination is any track except its current one. From track 0 it
				// picks among -2, -1, 1 and 2; track 2 gives x 6.4.
				trackindexs.Remove(GetComponent<BossControl>().CurtrackIndex);
				StartMove=false;
				Movepoint_x=(int)trackindexs[Random.Range(0,trackindexs.Count)]*3.2f;
				trackindexs.Clear();
				// The lane change starts only after the attack has run for AtkContinueTime
				// seconds.
				Invoke("recoveMove",AtkContinueTime);
                
			}

		}else{
            
			if(StartMove){
				// Each step closes deltaTime of the remaining gap, about 2% at a 0.02 s step, so
				// the approach slows near the end. The move ends once the boss is within 0.1
				// units.
				transform.position=new Vector3(Mathf.Lerp(transform.position.x,Movepoint_x,Time.deltaTime*1),transform.position.y,transform.position.z);
				if(Mathf.Abs(transform.position.x-Movepoint_x)<=0.1f){
					StartMove=false;
				}
			}
		}
	}
	public void CanATKState(bool flag){
		CanATK=flag;
	}
	IEnumerator Wait(float time,string type)
	{
        
		yield return new WaitForSeconds(time);
        if (type == "atk")
        {
            
        }
		else if(type=="run"){
			manim.SetBool("ATK",false);
			
		}
	}
	public void GameStopState(bool State){
		GameStop=State;
	}
	public void StartATKState(bool state){
		StartAtk=state;
	}
    private void shootHide()
    {
        if (Shooteffect != null)
        {
            Shooteffect.SetActive(false);
        }
    }
    private void StartEffectAtk()
    {
        // Each boss id launches its own pattern, and ids other than 5 to 8 spawn nothing. Every
        // projectile travels along +z toward the player and is registered with CenterFPU.
        switch (bossid)
        {
            case 5:
                GameObject o = Object.Instantiate(zidantest);
                o.transform.position = ATKpoint.position;
                // Id 5 fires one shot at the player's track x, 5 slower than the boss's current
                // speed. Its projectile is kept for Boss5AtkJuge.
                o.GetComponent<EffectAtk_Monster>().Init("Player", moveforward, GetComponent<BossControl>().curspeed - 5, AtkValue, 10f,bossid, new Vector2(GetTracksPostion_X(trackindex_player), 0));
                o.SetActive(true);
                CenterFPU.Getinstance.ZidanAdd(o);
                EffectAtk_Monstertemp = o.GetComponent<EffectAtk_Monster>();
                break;
            case 6:
                GameObject o2 = Object.Instantiate(zidantest);
                o2.transform.position = ATKpoint.position;
                // Id 6 uses the boss's max speed minus 5.9 and the target point (0,0).
                o2.GetComponent<EffectAtk_Monster>().Init("Player", moveforward, GetComponent<BossControl>().maxspeed - 5.9f, AtkValue, 10f,bossid, new Vector2(0, 0));
                o2.SetActive(true);
                CenterFPU.Getinstance.ZidanAdd(o2);
                EffectAtk_Monstertemp = o2.GetComponent<EffectAtk_Monster>();
                break;
            case 7:
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                GameObject o3 = Object.Instantiate(zidantest);
                o3.transform.position = ATKpoint.position;
                // Id 7 matches the player car's top speed.
                o3.GetComponent<EffectAtk_Monster>().Init("Player", moveforward, player.GetComponent<Car>()._MaxSpeed, AtkValue, 10f,bossid, new Vector2(0, 0));
                o3.SetActive(true);
                CenterFPU.Getinstance.ZidanAdd(o3);
                EffectAtk_Monstertemp = o3.GetComponent<EffectAtk_Monster>();
                break;
            case 8:
                GameObject o4 = Object.Instantiate(zidantest);
                GameObject o5 = Object.Instantiate(zidantest);
                o4.transform.position = ATKpoint.position;
                o5.transform.position = ATKpoint.position;
                // Id 8 fires two shots at the boss's speed, one at the player's track and one at
                // the other chosen track.
                o4.GetComponent<EffectAtk_Monster>().Init("Player", moveforward, GetComponent<BossControl>().curspeed, AtkValue, 10f,bossid, new Vector2(GetTracksPostion_X(trackindex_player), 0));
                o4.SetActive(true);
				CenterFPU.Getinstance.ZidanAdd(o4);
                o5.GetComponent<EffectAtk_Monster>().Init("Player", moveforward, GetComponent<BossControl>().curspeed,AtkValue, 10f,bossid, new Vector2(GetTracksPostion_X(trackindex_random1), 0));
                o5.SetActive(true);
				CenterFPU.Getinstance.ZidanAdd(o5);
                break;
        }
    }
	private float GetTracksPostion_X(int trackindex){
		return trackindex*3.2f;
	}

	/// <summary>
	/// Rounds the player's x to the nearest track. x 5.0 truncates to 1, and its remainder 1.8 is
	/// at least half a track (1.6), so it becomes 2. x -5.0 becomes -2. Values past the edges clamp
	/// to ±2.
	/// </summary>
	void GetAtkpoint_X(){
		GameObject Player=GameObject.FindGameObjectWithTag("Player");
		trackindex_player=(int)(Player.transform.position.x/3.2f);
		float temp=Player.transform.position.x%3.2f;
		if(Mathf.Abs(temp)>=1.6f){
			if(temp>0){
				trackindex_player++;
			}else{
				trackindex_player--;
			}
		}
		if(trackindex_player>2){
			trackindex_player=2;
		}
		if(trackindex_player<-2){
			trackindex_player=-2;
		}
		curtracks.Clear();
		for(int i=-2;i<3;i++){
			curtracks.Add(i);
		}
		curtracks.Remove(trackindex_player);
		// A second track, always different from the player's.
		trackindex_random1=(int)curtracks[Random.Range(0,curtracks.Count)];

	}

	/// <summary>
	/// Hits the player through the last stored projectile when the player is on the boss's track or
	/// two tracks to either side.
	/// </summary>
	void Boss5AtkJuge(){
		int curtrackindex=GetComponent<BossControl>().CurtrackIndex;
		int curtrackindex_player=CenterFPU.Getinstance.CurTrackIndex_player;
		if(curtrackindex_player==curtrackindex||curtrackindex_player==curtrackindex-2||curtrackindex_player==curtrackindex+2){
			EffectAtk_Monstertemp.Tirrger("Player",GameObject.FindGameObjectWithTag("Player"));
		}

	}
	void recoveMove(){
		StartMove=true;
		// Hands BossControl the destination track as the slide begins, e.g. 6.4 / 3.2 = 2.
		GetComponent<BossControl>().CurtrackIndex=(int)(Movepoint_x/3.2f);
	}
}
