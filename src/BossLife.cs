/*
 * Tracks a boss's hit points, reports damage and the health ratio to CenterFPU's HUD, and on death
 * records the kill, spawns the death effect and a gold drop, and destroys the boss. Init must run
 * before BeATK, since maxhp is the divisor of every ratio.
 */
using UnityEngine;

public class BossLife : MonoBehaviour {
    int maxhp;
    int curhp;
    public Transform head;
    GameObject hud;
    [SerializeField]
    private int Monsterid;
    int temp;
    [SerializeField]
    private GameObject DeathEffect;
    public void Init(float MonsterHpAddPer)
    {
        // Base HP from the player's table times the stage multiplier: 1000 at 1.5 gives 1500.
        maxhp = (int)(Player.GetInstance().GetMonsterHPById(Monsterid) * MonsterHpAddPer);
        curhp = maxhp;
        CenterFPU.Getinstance.BossHudUpdate((float)curhp / maxhp);
    }
    public int GetId()
    {
        return Monsterid;
    }
    public void BeATK(int dmage)
    {
        // A boss already dead this frame (its destroy comes at the frame's end) takes no more hits.
        if (curhp <= 0) return;
        int temphp = curhp - dmage;
        temp = dmage;
        // The damage reported is capped at the HP left. With 30 HP and a 50 hit it reports 30,
        // while curhp goes to -20.
        if (temphp < 0)
        {
            temp =curhp;
        }
        curhp -= dmage;
        CenterFPU.Getinstance.hurtoutUpdate(temp);
		CenterFPU.Getinstance.BossHudUpdate ((float)curhp / maxhp);
        if (hud != null)
        {
            hud.GetComponent<UISlider>().value = (float)curhp / maxhp;
        }
        if (curhp <= 0)
        {
			death();
        }
    }
	void death()
	{
        // Unlimited mode counts boss kills; other modes mark the boss as beaten.
        if (Player.GetInstance().GameModel == "UnlimitedModel")
        {
            CenterFPU.Getinstance.BossKillNumUpdate(1);
        }
        else
        {
            CenterFPU.Getinstance.BosskillUpdate(true);
        }
        CenterFPU.Getinstance.enemyReduce(gameObject);
		if (hud != null) {
			Destroy(hud);
		}
		if (DeathEffect != null) {
				GameObject o=Instantiate(DeathEffect);
				o.transform.position=transform.position;
				o.SetActive(true);
		}
        dropitem();
		Destroy(gameObject);
	}
    public void HudHide()
    {
        if (hud != null)
        {
            Destroy(hud);
        }
    }
    private void dropitem()
    {
        GameObject o = Instantiate(CenterFPU.Getinstance.jinbi);
        o.transform.position = this.transform.position;
        o.GetComponent<DropItem>().init("gold", 1);
        o.SetActive(true);

    }
}
