/*
 * Runs a monster's timed ranged attack. Awake caches the monster id, and init sets the damage
 * value and allows attacking. While the game is not paused and StartAtk is on, FixedUpdate counts
 * down ATKTime and starts the attack animation. After 0.3 s it clears the animation flag and
 * spawns a projectile. The projectile is handed to CenterFPU. The three public state setters let
 * other code pause, start or block the cycle.
 */
using UnityEngine;
using System.Collections;



public class MonsterAI : MonoBehaviour {
    public float ATKTime;
    /// <summary>
    /// Countdown until the next attack. It starts at 0, so the first attack fires on the first
    /// fixed step once StartAtk and CanATK are both true.
    /// </summary>
    private float timetemp;
    public bool StartAtk;
    public Animator manim;
    public Transform ATKPoint;
    private Vector3 moveforward;
    private int Atkvalue;
    public GameObject zidantest;
    [SerializeField]
    private bool CanATK;//是否能攻击
    [SerializeField]
    private bool GameStop;
    private int monsterid;
    void Awake()
    {
        moveforward = new Vector3(0, 0, 1);
        // Requires a MonsterLife on the same object. The cached id picks the projectile case in
        // StartAtkEffect.
        monsterid = GetComponent<MonsterLife>().GetId();
    }

    public void init(float curAtkper)
    {
        Atkvalue = Player.GetInstance().GetMonsterHurtById(GetComponent<MonsterLife>().GetId());
        // Base hurt for this monster id scaled by a multiplier and truncated: a base of 20 with
        // curAtkper 1.5 gives 30; with 1.26 it gives 25.
        Atkvalue = (int)(curAtkper * Atkvalue);
        CanATK = true;
    }

	void FixedUpdate () {
        if (!GameStop && StartAtk)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the countdown
            // advances once per physics step.
            timetemp -= Time.deltaTime;
            if (timetemp <= 0)
            {
                // When CanATK is false the timer is not reset and stays at or below zero. The
                // attack then fires on the first step after CanATK is set true again.
                if (CanATK)
                {
                    timetemp = ATKTime;
                    manim.SetBool("ATK", true);

                    // Both coroutines wait the same 0.3 s. The ATK animation flag is cleared at
                    // the same moment the projectile appears.
                    StartCoroutine(Wait(0.3f, "run"));
                    StartCoroutine(Wait(0.3f, "atk"));
                }
            
            }
        }
	}
    private IEnumerator Wait(float time,string type)
    {
        yield return new WaitForSeconds(time);
        if (type == "atk")
        {
            StartAtkEffect();
        }
        else if (type == "run")
        {
            manim.SetBool("ATK", false);
        }
    }

    public void CanATKState( bool flag)
    {
        CanATK = flag;
    }

    public void StartATKState(bool state)
    {
        this.StartAtk = state;
    }
    public void GameStopState(bool state)
    {
        this.GameStop = state;
    }

    private void StartAtkEffect()
    {
        // Ids 1 to 4 spawn the same projectile with identical arguments. Any other id spawns
        // nothing.
        switch (monsterid)
        {
            case 1:
                GameObject ziDanTestOne = Instantiate(zidantest);
                ziDanTestOne.transform.position = ATKPoint.position;
                // Arguments in order: target tag, forward direction (0,0,1), the monster's current
                // speed from MonsterControl, damage, 10f, monster id and a zero Vector2.
                ziDanTestOne.GetComponent<EffectAtk_Monster>().Init(new object[]{"Player",moveforward,GetComponent<MonsterControl>().curspeed,Atkvalue,10f,monsterid,new Vector2(0,0)} );
                ziDanTestOne.SetActive(true);
                CenterFPU.Getinstance.ZidanAdd(ziDanTestOne);//把子弹放入待释放列表中
                break;
            case 2:
                GameObject ziDanTestTwo = Instantiate(zidantest);
                ziDanTestTwo.transform.position = ATKPoint.position;
                ziDanTestTwo.GetComponent<EffectAtk_Monster>().Init(new object[]{"Player",moveforward,GetComponent<MonsterControl>().curspeed,Atkvalue,10f,monsterid,new Vector2(0,0)} );
                ziDanTestTwo.SetActive(true);
                CenterFPU.Getinstance.ZidanAdd(ziDanTestTwo);//把子弹放入待释放列表中
                break;
            case 3:
                GameObject ziDanTestThree = Instantiate(zidantest);
                ziDanTestThree.transform.position = ATKPoint.position;
                ziDanTestThree.GetComponent<EffectAtk_Monster>().Init(new object[]{"Player",moveforward,GetComponent<MonsterControl>().curspeed,Atkvalue,10f,monsterid,new Vector2(0,0)} );
                ziDanTestThree.SetActive(true);
                CenterFPU.Getinstance.ZidanAdd(ziDanTestThree);//把子弹放入待释放列表中
                break;
            case 4:
                GameObject ziDanTestFour = Instantiate(zidantest);
                ziDanTestFour.transform.position = ATKPoint.position;
                ziDanTestFour.GetComponent<EffectAtk_Monster>().Init(new object[]{"Player",moveforward,GetComponent<MonsterControl>().curspeed,Atkvalue,10f,monsterid,new Vector2(0,0)} );
                ziDanTestFour.SetActive(true);
                CenterFPU.Getinstance.ZidanAdd(ziDanTestFour);//把子弹放入待释放列表中
                break;
        }
    }


}
