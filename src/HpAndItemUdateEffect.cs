using UnityEngine;

/// <summary>
/// On the race's UI root beside FightSceneMainUI: the player's health against Player.MaxHP, the
/// gold and gems picked up in the race (credited to the player at once and shown flying to their
/// labels), the race's gold and gem labels, and the damage numbers over the enemies.
/// </summary>
public class HpAndItemUdateEffect : MonoBehaviour {
    [SerializeField]
    private UISlider hpslider;      //血条
    [SerializeField]
    private UILabel goldlabel;
    [SerializeField]
    private UILabel zuanshilabel;
    //飞行特效和伤害数字的模板，复制后沿自身的TweenPosition移动
    [SerializeField]
    private GameObject goldeffect;
    [SerializeField]
    private GameObject zuanshieffect;
    [SerializeField]
    private GameObject hurtlabel;

    private Camera uicamera;
    private Player player;
    private int curhp;
    private bool isinvincible;  //无敌

    void Start()
    {
        player = Player.GetInstance();
        uicamera = transform.Find("Camera").GetComponent<Camera>();
        curhp = player.MaxHP;
        HpShow();
        GoldAndZuanshiUpdate();
    }

    /// <summary>
    /// hurt为负，为加血. Damage is ignored while invincible and once the health is gone; health stays
    /// between 0 and MaxHP. A hit flashes the screen; at zero health the revive screen opens.
    /// </summary>
    public void HPUpdate(int hurt)
    {
        if (hurt > 0 && (isinvincible || curhp <= 0))
        {
            return;
        }
        curhp -= hurt;
        if (curhp > player.MaxHP)
        {
            curhp = player.MaxHP;
        }
        if (curhp < 0)
        {
            curhp = 0;
        }
        HpShow();
        if (hurt > 0)
        {
            CenterFPU.Getinstance.CameraShake();
            if (curhp == 0)
            {
                CenterFPU.Getinstance.ResurgenceUiShow();
            }
        }
    }

    /// <summary>
    /// true 代表加血 反之扣血
    /// </summary>
    public void HPUpdate(int num, bool add)
    {
        if (add)
        {
            HPUpdate(-num);
        }
        else
        {
            HPUpdate(num);
        }
    }

    private void HpShow()
    {
        float hp = (float)curhp / player.MaxHP;
        hpslider.value = hp;
        CenterFPU.Getinstance.HpUpdate(hp);
    }

    public void invincibleStart()
    {
        isinvincible = true;
    }

    public void invincibleStop()
    {
        isinvincible = false;
    }

    /// <summary>
    /// p is the pickup's place on the UI plane.
    /// </summary>
    public void GoldAdd(int num, Vector3 p)
    {
        player.goldAdd(num);
        GoldAndZuanshiUpdate();
        Fly(goldeffect, p, goldeffect.transform.parent.InverseTransformPoint(goldlabel.transform.position));
    }

    public void ZuanshiAdd(int num, Vector3 p)
    {
        player.zuanshiAdd(num);
        GoldAndZuanshiUpdate();
        Fly(zuanshieffect, p, zuanshieffect.transform.parent.InverseTransformPoint(zuanshilabel.transform.position));
    }

    public void GoldAndZuanshiUpdate()
    {
        goldlabel.text = player.NumberToString(player.gold);
        zuanshilabel.text = player.NumberToString(player.zuanshi);
    }

    /// <summary>
    /// The number rises from over t by the rise the template's TweenPosition sets.
    /// </summary>
    public void createHurtLabel(Transform t, int num)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(t.position);
        p = uicamera.ScreenToWorldPoint(p);
        p.z = 0;
        TweenPosition tp = hurtlabel.GetComponent<TweenPosition>();
        GameObject g = Fly(hurtlabel, p, hurtlabel.transform.parent.InverseTransformPoint(p) + tp.to - tp.from);
        g.GetComponent<UILabel>().text = num.ToString();
    }

    /// <summary>
    /// Copies the template at p and moves the copy to "to" (in the template's parent); the copy
    /// goes when its tween ends.
    /// </summary>
    private GameObject Fly(GameObject temp, Vector3 p, Vector3 to)
    {
        GameObject g = Instantiate(temp);
        g.transform.parent = temp.transform.parent;
        g.transform.localScale = temp.transform.localScale;
        g.transform.position = p;
        TweenPosition tp = g.GetComponent<TweenPosition>();
        tp.from = g.transform.localPosition;
        tp.to = to;
        tp.SetOnFinished(() => Destroy(g));
        g.SetActive(true);
        tp.ResetToBeginning();
        tp.Play(true);
        return g;
    }
}
