/*
 * Gives other scripts one reachable point for the gift, shop, equipment and storage panels and for
 * currency and item rewards. Awake stores the instance, Getinstance hands it out, and each method
 * passes its call on to the panel field set in the Inspector. Gold and diamond rewards go through
 * the title panel when it is set. Otherwise they go to Player and are shown on the fight scene UI.
 */
using UnityEngine;

public class LiBaoCenter : MonoBehaviour {

    private static LiBaoCenter instance;
    public  LiBaoPanel libaopanel;
    public  ShopPanel shoppanel;
    public MainUI_biaotiBtnClick biaotipanel;

    public TaoZuanPanel taozuanpanel;
    public MainUI_CanKuBtnClick cankupanel;

    public ModelSelectPanel1 modelselectpanel1;

    public FightSceneMainUI mainui;

    /// <summary>
    /// Returns null until an Awake has run. After that it returns the object whose Awake ran last.
    /// </summary>
    public  static  LiBaoCenter  Getinstance
    {
        get
        {
            if (instance == null)
            {
                return null;
            }
            return instance;
        }
    }
    void Awake() {
  
        // A later LiBaoCenter's Awake replaces this reference, so only one instance can be reached
        // at a time.
        instance = this;

    }
    //打开充值礼包界面
    public void  ShowLiBao(int type) {
        libaopanel.ShowLiBao(type);
    }

    //关闭礼包界面
    public  void  HideLibao() {
        libaopanel.Hide();
    }
    //打开商店购买界面
    public void ShowShoppanel()
    {
        shoppanel.Show();
    }

    //打开商店购买界面
    public void ShowShoppanel(int type)
    {
        shoppanel.Show(type);
    }
    
    //打开商店界面
    public void ShowShoppanel(int type,TweenFillAmount TF)
    {
        shoppanel.Show(type, TF);
    }

    /// <summary>
    /// 实际领取，订单回调也在这里
    /// </summary>
    public void get(int type)
    {
        libaopanel.Get(type);
    }


    /// <summary>
    /// 钻石增加
    /// </summary>
    /// <param name="num"></param>
    public void ZuanshiAdd(int num)
    {
        // The title panel is tried first. If neither panel is set, nothing is added at all.
        if (biaotipanel != null)
        {
            biaotipanel.zuanshiupdate(num,true);
        }
        else if (mainui != null)
        {
            Player.GetInstance().zuanshiAdd(num);
            mainui.GoldAndZuanshiUpdate();
        }
        
    }
    /// <summary>
    /// 金币增加
    /// </summary>
    /// <param name="num"></param>
    public void GoldAdd(int num)
    {
        if (biaotipanel != null)
        {
            biaotipanel.goldUpdate(num, true);
        }
        else if(mainui != null)
        {
            Player.GetInstance().goldAdd(num);
            mainui.GoldAndZuanshiUpdate();
        }
        
    }

    /// <summary>
    /// 道具增加
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void ItemAdd(int type,int num)
    {
        // Items are always added to Player. Then each item-count display that is set is redrawn.
        Player.GetInstance().UseItemAdd(type,num);
        //更新五个道具数字
        if (mainui != null)
        {
            mainui.ItemInit();
        }

        if (modelselectpanel1 != null)
        {
            modelselectpanel1.ItemInit();
        }
    }


    /// <summary>
    /// Each of these passes straight to its panel field, which must be set before the call.
    /// </summary>
    public void EquipUnlock()
    {
        taozuanpanel.SelectEquipUnlock();
    }

    public void UpMax()
    {
        cankupanel.UpMaxSucess();
    }

    public void SelectEquip()
    {
        taozuanpanel.SelectEquip();
    }

}
