/*
 * A tutorial monster. It moves at the constant velocity moveforward * speed unless GameState has
 * frozen it. Hits go through BeAtk, which reduces hp, updates the HUD bar and calls death at zero.
 * StartATK fires one projectile.
 */
using UnityEngine;

public class GreenHand_Monster : MonoBehaviour {

    public Transform Playerpoint;//碰撞证明出现；
    public int curhp;
    public int maxhp;
    public Transform head;
    public Rigidbody rigidbody;
    public Vector3 moveforward;
    public float speed;
    [SerializeField] private GameObject DeathEffect;
    public GameObject atkeffect;
    public Transform tkpoint;
    public Animator anim;
    public bool GameStop;
    public GameObject Hud; public GameObject HudSprite;
    void FixedUpdate()
    {
        if (!GameStop)
        {
            rigidbody.velocity = moveforward * speed; 
        }
    }
    public Transform GetPlayerpoint()
    {
        return Playerpoint;
    }

    public void BeAtk(int dmage)
    {
        // Dead already this frame (the destroy comes at the frame's end): no more hits.
        if (curhp <= 0) return;
        if (!Hud.activeInHierarchy)
        {
            Hud.SetActive(true);
        }
        curhp -= dmage;
        CenterFPU.Getinstance.ComboStart();
        // Clamps hp to 0 so the bar scale below never turns negative.
        if (curhp < 0)
        {
            curhp = 0;
        }
        // Bar width is the remaining hp fraction: for example, curhp 30 and maxhp 100 give an x
        // scale of 0.3.
        HudSprite.transform.localScale = new Vector3((float)curhp / maxhp, 1f, 1f);
        if (curhp <= 0)
        {
            death();
        }
    }
    void death()
    {
        // Removes itself from CenterFPU before Destroy, spawns the optional death effect and plays
        // the death sound.
        CenterFPU.Getinstance.enemyReduce_greenhand(gameObject);
        if (DeathEffect !=null)
        {
            GameObject deatheffect = Instantiate(DeathEffect);
            deatheffect.transform.position = transform.position;
            deatheffect.SetActive(true);
        }
        Player.GetInstance().AudioPlay("guaishousiwang");
        Destroy(gameObject);
    }
    public void StartATK()
    {
            GameObject temp = Instantiate(atkeffect);
            temp.transform.position = tkpoint.position;
            // Passes "Player", moveforward, 0, 10 and 5 to EffectATK.Init, and registers the
            // projectile with CenterFPU.
            temp.GetComponent<EffectATK>().Init(new object[] {"Player", moveforward, 0f, 10, 5f });
            temp.SetActive(true);
            CenterFPU.Getinstance.ZidanAdd(temp);
        
    }
    public void GameState(bool flag)
    {
        GameStop = flag;
        if (flag)
        {
            // Zeroes velocity at once, because FixedUpdate stops writing velocity while GameStop
            // is true.
            rigidbody.velocity = moveforward *0;
        }
    }
}
