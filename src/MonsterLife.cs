/*
 * Tracks a monster's or boss's health and applies hits. BeATK lowers curhp and clamps it at zero.
 * It reports damage, combo and boss-bar updates to CenterFPU and scales the health-bar sprite. It
 * calls death once health reaches zero. death reports kills, removes the enemy from CenterFPU,
 * rolls item drops, plays the death effect and sound, and destroys the object. Death and the
 * player collision remove the monster without kill counting or drops. Init must run before hits so
 * maxhp is set.
 */
using UnityEngine;


public class MonsterLife : MonoBehaviour {
    [SerializeField]
    private int maxhp;
    [SerializeField]
    private int curhp;
    [SerializeField]
    private int Monsterid;

    public MonsterLife.MonsterType monstertype;
    [SerializeField]
    GameObject DeathEffect;
    public Transform head;

    GameObject hud;
    int temp;
    /// <summary>
    /// Keeps death from running twice when several hits land after health reaches zero.
    /// </summary>
    bool isdeath = false;
    public GameObject Hud;
    GameObject Hudsprite;
    void Start()
    {
        // Hud must have a child named "hud". That child's x scale is used as the fill of the
        // health bar.
        Hudsprite = Hud.transform.Find("hud").gameObject;
    }
    public void Init(float MonsterHpAddPer)
    {
        // Base HP for this id times a multiplier, truncated: 100 × 1.25 gives maxhp and curhp of
        // 125.
        this.maxhp = (int)(Player.GetInstance().GetMonsterHPById(this.Monsterid) * MonsterHpAddPer);
        this.curhp = this.maxhp;
    }

    public int GetId()
    {
        return Monsterid;
    }

    public int getHud()
    {
        return this.curhp;
    }
    public void BeATK(int dmage)//受到伤害的处理
    {
        if (!Hud.activeInHierarchy)
        {
            Hud.SetActive(true);
        }
        // temp is the damage actually absorbed. With curhp 30 and dmage 50, temphp is −20, so temp
        // becomes 30 while the floating number shows 500.
        int temphp = curhp - dmage;
        temp = dmage;
        if (temphp < 0)
        {
            temp = curhp;
        }
        // The floating damage number is ten times the raw damage.
        CenterFPU.Getinstance.CreateHurtNum(head, dmage * 10);
        this.curhp -= dmage;
        CenterFPU.Getinstance.hurtoutUpdate(temp);
        
        // Clamped before the ratios below, so the bars never go negative.
        if (curhp < 0)
        {
            curhp = 0;
        }
        if (monstertype == MonsterLife.MonsterType.Boss)
        {
            CenterFPU.Getinstance.BossHudUpdate((float)curhp / maxhp);
        }
        // The bar's x scale is the remaining fraction: 40 of 160 HP gives 0.25.
        Hudsprite.transform.localScale = new Vector3((float)curhp/maxhp, 1f, 1f);

        //取得死亡combo数和击杀怪物个数
        CenterFPU.Getinstance.ComboStart();
        // Only the first hit that drops health to zero triggers death. Later hits still update the
        // bars and counters.
        if (curhp <= 0 && !isdeath)
        {

            death();
        }
        // Accumulates absorbed damage into the running total that dmagelog resets.
        this.dmage += temp;

        //引入单次伤害数据的准确性
        if (startdemage)
        {
            startdemage = false;
            Invoke("dmagelog",1.0f);
        }
    }
    void death()
    {
        // Set first so that any re-entry through BeATK is ignored.
        isdeath = true;
        if (monstertype == MonsterLife.MonsterType.Monster)
        {
            CenterFPU.Getinstance.monsterkillUpdate(1,Monsterid);
            CenterFPU.Getinstance.enemyReduce(this.gameObject); 
            //drop  itembox

            dropitem_monster();
        }
        else
        {
            // In "UnlimitedModel" a boss kill adds to a kill count. Other modes report a single
            // boss-killed flag instead.
            if (Player.GetInstance().GameModel == "UnlimitedModel")
            {
                CenterFPU.Getinstance.BossKillNumUpdate(1);
            }
            else
            {
                CenterFPU.Getinstance.BosskillUpdate(true);
            }
            CenterFPU.Getinstance.enemyReduce(this.gameObject); 
            dropitem_boss();
        }
        if (hud != null)
        {
            Destroy(hud);//摧毁生命条 
        }

        if (DeathEffect != null)
        {
            GameObject deatheffectGo = Instantiate(DeathEffect);
            // Keeps the monster's x and z but takes the prefab's own height, so the effect sits at
            // the prefab's ground level.
            deatheffectGo.transform.position = new Vector3(this.transform.position.x, DeathEffect.transform.position.y, this.transform.position.z);
            deatheffectGo.SetActive(true);
        }
        Player.GetInstance().AudioPlay("guaishousiwang");
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Unlike death, this skips kill counters, item drops and the death sound. Bosses are destroyed
    /// without enemyReduce being called.
    /// </summary>
    public void Death()//无视血量死亡（追踪导弹）
    {
        if (hud != null)
        {
            Destroy(hud);//摧毁生命条 
        }
        if (DeathEffect != null)
        {
            GameObject deatheffectGo = Instantiate(DeathEffect);
            deatheffectGo.transform.position = new Vector3(this.transform.position.x, DeathEffect.transform.position.y, this.transform.position.z);
            deatheffectGo.SetActive(true);
        }
        if (monstertype == MonsterLife.MonsterType.Monster)
        {
            CenterFPU.Getinstance.enemyReduce(this.gameObject);
        }
        Destroy(this.gameObject);
    }
    public void HudHide()
    {
    }

    #region 掉落道具

    void dropitem_monster()
    {
        // Random.Range(0, 1000) gives 0 to 999. Values 0–500 drop nothing, 501–900 drop gold,
        // 901–940 drop skill3, 941–960 drop a diamond and 961–999 drop skill4.
        int random = UnityEngine.Random.Range(0, 1000);
        if (random <= 500)
        {
            Debug.Log("null");
        }
        //金币
        else if (500 < random && random <= 900)
        {
            GameObject dropjinbi = Instantiate(CenterFPU.Getinstance.jinbi);
            // Drops land 20 units ahead on z at the prefab's own height.
            dropjinbi.transform.position = new Vector3(this.transform.position.x, dropjinbi.transform.position.y, this.transform.position.z + 20);
            if (Player.GetInstance().item1xiaogouhave)
            {
               dropjinbi.GetComponent<DropItem>().init("gold", 1);
            }
            else  
            {
               dropjinbi.GetComponent<DropItem>().init("gold", 1);
            }
            
            dropjinbi.SetActive(true);
        }
        else if (900 < random && random <= 900 + 40)
        {
            GameObject dropbox = Instantiate(CenterFPU.Getinstance.item3);
            dropbox.transform.position = new Vector3(this.transform.position.x, dropbox.transform.position.y, this.transform.position.z + 20);
            dropbox.GetComponent<DropItem>().init("skill3", 1);
            dropbox.SetActive(true);
        }
        //钻石
        else if (900 + 40 < random && random <= 900 + 40 + 20)
        {
            GameObject dropbox = Instantiate(CenterFPU.Getinstance.zuanshi);
            dropbox.transform.position = new Vector3(this.transform.position.x, dropbox.transform.position.y, this.transform.position.z + 20);
            dropbox.GetComponent<DropItem>().init("zuanshi", 1);
            dropbox.SetActive(true);
        }

        else if (900 + 40 + 20 < random && random <= 900 + 40 + 20 + 40)
        {
            GameObject dropbox = Instantiate(CenterFPU.Getinstance.item4);
            dropbox.transform.position = new Vector3(this.transform.position.x, dropbox.transform.position.y, this.transform.position.z + 20);
            dropbox.GetComponent<DropItem>().init("skill4", 1);
            dropbox.SetActive(true);
        }
    }

    void dropitem_boss()
    {
        // Boss table over 0 to 999: 0–300 nothing, 301–600 gold, 601–800 skill3, 801–900 a diamond
        // and 901–999 skill4.
        int random = UnityEngine.Random.Range(0, 1000);
        if (random <= 300)
        {
            Debug.Log("null");
        }
        //金币
        else if (300 < random && random <= 600)
        {
            GameObject dropjinbi = Instantiate(CenterFPU.Getinstance.jinbi);
            dropjinbi.transform.position = new Vector3(this.transform.position.x, dropjinbi.transform.position.y, this.transform.position.z + 20);
            if (Player.GetInstance().item1xiaogouhave)
            {
                dropjinbi.GetComponent<DropItem>().init("gold", 1);
            }
            else
            {
                dropjinbi.GetComponent<DropItem>().init("gold", 1);
            }
            dropjinbi.SetActive(true);
        }
        else if (600 < random && random <= 600 + 200)
        {
            GameObject dropbox = Instantiate(CenterFPU.Getinstance.item3);
            dropbox.transform.position = new Vector3(this.transform.position.x, dropbox.transform.position.y, this.transform.position.z + 20);
            dropbox.GetComponent<DropItem>().init("skill3", 1);
            dropbox.SetActive(true);
        }
        //钻石
        else if (600 + 200 < random && random <= 900)
        {
            GameObject dropbox = Instantiate(CenterFPU.Getinstance.zuanshi);
            dropbox.transform.position = new Vector3(this.transform.position.x, dropbox.transform.position.y, this.transform.position.z + 20);
            dropbox.GetComponent<DropItem>().init("zuanshi", 1);
            dropbox.SetActive(true);
        }
        //高级技能
        else if (600 + 200 + 100 < random && random <= 900 + 100)
        {
            GameObject dropbox = Instantiate(CenterFPU.Getinstance.item4);
            dropbox.transform.position = new Vector3(this.transform.position.x, dropbox.transform.position.y, this.transform.position.z + 20);
            dropbox.GetComponent<DropItem>().init("skill4", 1);
            dropbox.SetActive(true);
        }
    }
    #endregion
    /// <summary>
    /// Re-arms the one-second window and clears the accumulated damage.
    /// </summary>
    void dmagelog()
    {
        startdemage = true;
        dmage = 0;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only ordinary monsters die on touching the Player tag. Bosses ignore the contact.
        if (other.tag == "Player" && monstertype == MonsterLife.MonsterType.Monster)//撞死AI
        {
            Death();
        }
    }

    /// <summary>
    /// Plays the death effect only. Health is unchanged and the object stays alive.
    /// </summary>
    public void SkillHurt()
    {
        if (DeathEffect != null)
        {
            GameObject deatheffectGo = Instantiate(DeathEffect);
            deatheffectGo.transform.position = new Vector3(this.transform.position.x, DeathEffect.transform.position.y, this.transform.position.z);
            deatheffectGo.SetActive(true);
        }
    }
   
    public enum MonsterType
    {
        Monster,
        Boss
    }

    private bool startdemage;
    int dmage;
}
