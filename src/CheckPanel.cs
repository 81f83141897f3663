/*
 * Runs a seven-day check-in panel: it works out whether today's reward can be claimed, draws the
 * seven day slots and grants the reward when the claim button is pressed. Start caches the Player
 * singleton, runs Juge and then InitItem. OnEnable repeats the date check each time the panel is
 * shown. Both compare the player's last check-in date with the network date, reset the claimed
 * flag on a new day and restart the streak at day 1 after a missed day. init redraws the slots
 * from CurDay and CheckAwardGet, which the Player object holds and this class reads and changes.
 */
using System;
using UnityEngine;

public class CheckPanel : MonoBehaviour
{
    //动画播放组件
    [SerializeField]
    private TweenScale TS_CP;
    
	//领取
	[SerializeField]
	private UIButton Btn_Get;

	//标题
	[SerializeField]
	private MainUI_biaotiBtnClick biaoti;

	//七天签到的图片
	[SerializeField]
	private UISprite[] Sprites;

	//玩家信息
	private Player player;

    // Use this for initialization
    void Start()
    {
		//获取玩家信息
		player = Player.GetInstance();

		// Juge can hide the panel or draw the slots before InitItem fills in the reward numbers
		// and icons.
		Juge();

		InitItem();

        // The panel is hidden unless both of these Player flags are true.
        if (!player.IsGreenHandTishi || !player.IsBossKillTishi)
        {
            Hide();
        }

    }
    void OnEnable()
    {
		// The title bar is told that this panel is now the current one, so it is set on every show
		// and not only the first.
		biaoti.curpanelname = "CheckPanel";
		
		if (player == null)
		{
			player = Player.GetInstance();
		}

        // With no network date the day gap can't be worked out, so the button state and slots are
        // left as they are.
        if (player.CurDay_Net != 0 && player.CurMouth_Net != 0 && player.CurYear_Net != 0)
        {
            var lastDay = new DateTime(player.lastyear, player.lastmonth, player.lastday);
            var CurDay = new DateTime(player.CurYear_Net, player.CurMouth_Net, player.CurDay_Net);

            var Gap = CurDay - lastDay;
            // Days counts whole days between the two dates, so a gap of one day gives 1 and the
            // same day gives 0.
            var i = Gap.Days;

            // For example, a gap of 1 clears a claimed flag and keeps CurDay, so the streak goes
            // on. A gap of 0 leaves a claimed flag set.
            if (player.CheckAwardGet&& i >= 1)
            {
                player.CheckAwardGet = false;
            }
            if(player.CheckAwardGet == false)
            {
                // A gap of 2 or more means a day was missed, so the streak starts again at day 1.
                if (i > 1)
                {
                    player.CurDay = 1;
                }
            }

            // If the claim is still marked after the checks above, the button shows its claimed
            // sprite and its collider is turned off so it can't be pressed again.
            if (player.CheckAwardGet)
            {
                Btn_Get.normalSprite = "qiandao_lingqu1";
                Btn_Get.GetComponent<BoxCollider>().enabled = false;
            }

            init();
        }

    }


	private void Juge()
	{
        // The panel is hidden only when the network day is 0 and either the month or the year is
        // 0. Otherwise it applies the same gap rules as OnEnable, and if today is already claimed
        // it closes through Hide.
        if (player.CurDay_Net == 0 && (player.CurMouth_Net == 0 || player.CurYear_Net == 0))
        {
            NGUITools.SetActive(gameObject, false);
        }
        else
        {
            var lastDay = new DateTime(player.lastyear, player.lastmonth, player.lastday);
            var CurDay = new DateTime(player.CurYear_Net, player.CurMouth_Net, player.CurDay_Net);

            var Gap = CurDay - lastDay;
            var i = Gap.Days;
            if (player.CheckAwardGet && i >= 1)
            {
                player.CheckAwardGet = false;
            }
            if (player.CheckAwardGet == false)
            {
                if (i > 1)
                {
                    player.CurDay = 1;
                }
                init();
            }
            else
            {
                Hide();
            }
        }

    }


    /// <summary>
    /// 初始化每日物体数字
    /// </summary>
    void InitItem()
	{
		// Slots 0 to 5 show the rewards of checkdatas entries 1 to 6, so checkdatas is indexed by
		// day number. An award type other than 1 (gold icon) or 2 (diamond icon) leaves the icon
		// sprite as it was.
		for(int i = 0; i < 6; i++)
		{
			UILabel numLable = Sprites[i].transform.Find("numLabel").GetComponent<UILabel>();

			numLable.text = "+"+player.checkdatas[i+1].award;

            if(player.checkdatas[i + 1].awardtype == 1)
            {
                Sprites[i].transform.Find("awardkind").GetComponent<UISprite>().spriteName = "jinbibit";
            }
            else if((player.checkdatas[i + 1].awardtype == 2))
            {
                Sprites[i].transform.Find("awardkind").GetComponent<UISprite>().spriteName = "zhuanshibit";
            }

		}

        // The seventh slot has three looks: before day 7 it shows only its picture, on day 7 it
        // shows the equipment icon, and after day 7 it shows the repeating reward from checkdatas
        // entry 8.
        if(player.CurDay < 7)
        {
            NGUITools.SetActive(Sprites[6].transform.Find("Sprite").gameObject, true);
            NGUITools.SetActive(Sprites[6].transform.Find("Awardkind").gameObject, false);
            NGUITools.SetActive(Sprites[6].transform.Find("numLabel").gameObject,false);
            NGUITools.SetActive(Sprites[6].transform.Find("mask").gameObject, false);
        }
        else if(player.CurDay == 7)
        {
            NGUITools.SetActive(Sprites[6].transform.Find("equipico").gameObject, true);
            NGUITools.SetActive(Sprites[6].transform.Find("Sprite").gameObject, false);
            NGUITools.SetActive(Sprites[6].transform.Find("Awardkind").gameObject, false);
            NGUITools.SetActive(Sprites[6].transform.Find("numLabel").gameObject,false);
            NGUITools.SetActive(Sprites[6].transform.Find("mask").gameObject, false);
            NGUITools.SetActive(Sprites[6].transform.Find("Label").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(Sprites[6].transform.Find("equipico").gameObject, false);

            NGUITools.SetActive(Sprites[6].transform.Find("Sprite").gameObject, true);
            NGUITools.SetActive(Sprites[6].transform.Find("Awardkind").gameObject, true);
            NGUITools.SetActive(Sprites[6].transform.Find("numLabel").gameObject, true);
            NGUITools.SetActive(Sprites[6].transform.Find("mask").gameObject, false);

            NGUITools.SetActive(Sprites[6].transform.Find("Label").gameObject, true);

            if (player.checkdatas[8].awardtype == 1)
            {
                Sprites[6].transform.Find("Awardkind").GetComponent<UISprite>().spriteName = "jinbibit";
            }
            else if ((player.checkdatas[8].awardtype == 2))
            {
                Sprites[6].transform.Find("Awardkind").GetComponent<UISprite>().spriteName = "zhuanshibit";
            }
            UILabel numLable1 = Sprites[6].transform.Find("numLabel").GetComponent<UILabel>();
            numLable1.text = "+" + player.checkdatas[8].award;


        }
    }


    void init()
    {
        // From day 7 on, all six earlier slots are drawn as done, with the mask shown and the
        // bouncing reward tween stopped.
        if (player.CurDay >= 7)
        {
            for (int i = 1; i <= 6; i++)
            {
                Sprites[i - 1].spriteName = "QD-daybg-on";
                Sprites[i - 1].transform.Find("dayico").GetComponent<UISprite>().spriteName = "QD-day" + i + "-on";
                Sprites[i - 1].transform.Find("awardkind").GetComponent<TweenPosition>().enabled = false;
                NGUITools.SetActive(Sprites[i - 1].transform.Find("mask").gameObject, true);
            }
            if (player.CurDay == 7)
            {
                Sprites[6].spriteName = "QD-day7-off";
                NGUITools.SetActive(Sprites[6].transform.Find("Label").gameObject,false);

                if (player.CheckAwardGet)
                {
                    NGUITools.SetActive(Sprites[6].transform.Find("mask").gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(Sprites[6].transform.Find("mask").gameObject, false);
                }

            }
            else
            {
                Sprites[6].spriteName = "QD-daybg-off";
                // After day 7 the seventh slot shows the running day count, so CurDay 9 shows the
                // ninth day.
                Sprites[6].transform.Find("Label").GetComponent<UILabel>().text = "第" + player.CurDay + "天";
                NGUITools.SetActive(Sprites[6].transform.Find("Label").gameObject,true);

                if (player.CheckAwardGet)
                {
                    NGUITools.SetActive(Sprites[6].transform.Find("mask").gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(Sprites[6].transform.Find("mask").gameObject, false);
                }
            }
        }
        else
        {
            Sprites[6].spriteName = "QD-day7-on";
            // For example, with CurDay 3 the slots at index 0 and 1 are masked as done. The next
            // loop sets index 2 to 5 to pending with their tweens running, and index 2 then gets
            // the "off" art as today.
            for (int i = 1; i < player.CurDay; i++)
            {
                Sprites[i - 1].spriteName = "QD-daybg-on";
                Sprites[i - 1].transform.Find("dayico").GetComponent<UISprite>().spriteName = "QD-day" + i + "-on";
                Sprites[i - 1].transform.Find("awardkind").GetComponent<TweenPosition>().enabled = false;
                NGUITools.SetActive(Sprites[i - 1].transform.Find("mask").gameObject,true);
            }
            for (int i = player.CurDay; i < 7; i++)
            {
                Sprites[i - 1].spriteName = "QD-daybg-on";
                Sprites[i - 1].transform.Find("dayico").GetComponent<UISprite>().spriteName = "QD-day" + i + "-on";
                NGUITools.SetActive(Sprites[i - 1].transform.Find("mask").gameObject, false);
                Sprites[i - 1].transform.Find("awardkind").GetComponent<TweenPosition>().enabled = true;
            }

            // With the reward already claimed, CurDay has moved on, so today is the slot before
            // CurDay: day CurDay - 1.
            if (player.CheckAwardGet) //已领
            {
                Sprites[player.CurDay - 2].spriteName = "QD-daybg-off";
                Sprites[player.CurDay - 2].transform.Find("dayico").GetComponent<UISprite>().spriteName = "QD-day" + (player.CurDay - 1) + "-off";
            }
            else //未领
            {
                Sprites[player.CurDay - 1].spriteName = "QD-daybg-off";
                Sprites[player.CurDay - 1].transform.Find("dayico").GetComponent<UISprite>().spriteName = "QD-day" + player.CurDay + "-off";
            }
           
        }

        // curpanelname is set again so redrawing the slots also marks this panel as current.
        biaoti.curpanelname = "CheckPanel";
    }

    /// <summary>
    /// 领取当天奖励
    /// </summary>
    public void GetAward()
	{

		// The button is locked at once so a second press can't grant the reward twice.
		Btn_Get.normalSprite = "qiandao_lingqu1";

		Btn_Get.GetComponent<BoxCollider>().enabled = false;

        if(player.CurDay < 7)
        {
            Sprites[player.CurDay - 1].spriteName = "QD-daybg-on";
            Sprites[player.CurDay - 1].transform.Find("dayico").GetComponent<UISprite>().spriteName = "QD-day" + player.CurDay + "-on";
            Sprites[player.CurDay - 1].transform.Find("awardkind").GetComponent<TweenPosition>().enabled = false;
            NGUITools.SetActive(Sprites[player.CurDay - 1].transform.Find("mask").gameObject, true);
        }
        else
        {
            // On day 7 and later the seventh slot keeps the art init chose and only swaps its
            // "off" state for "on".
            Sprites[6].spriteName = Sprites[6].spriteName.Replace("off", "on");

            NGUITools.SetActive(Sprites[6].transform.Find("mask").gameObject, true);
        }

        // The reward is paid for the current CurDay. This method does not change CurDay or
        // CheckAwardGet.
        Getaward(player.CurDay);

        player.CheckTaskFinish();

        Player.GetInstance().AudioPlay("zhuangbeiqianghua");
    }

    /// <summary>
    /// 获得签到奖励
    /// </summary>
    /// <param name="day"></param>
    void Getaward(int day)
    {
        // Days past 8 reuse the entry for day 8, so day 12 pays the same as day 8.
        if (day > 8)
        {
            day = 8;
        }
        
        if (player.checkdatas[day].awardtype == 1)
        {
            biaoti.goldUpdate(player.checkdatas[day].award, true);
        }
        else if (player.checkdatas[day].awardtype == 2)
        {
            biaoti.zuanshiupdate(player.checkdatas[day].award, true);
        }
        else if (player.checkdatas[day].awardtype == 3)
        {
            // Type 3 treats award as an item ID in the "chaoren" list. If that item is already
            // unlocked, the reward of day 8 is paid instead.
            if (player.Playeritems_chaoren[player.GetPointByIDInPlayeritems(player.checkdatas[day].award, "chaoren")].unlock)
            {
                Getaward(8);
            }
            else
            {
                player.equipunlock(player.GetPointByIDInPlayeritems(player.checkdatas[day].award, "chaoren"), "chaoren");
            }
        }
    }

	public void closePanel()
    {
        Debug.Log("closePanel");

        // Earlier callbacks are cleared so that closing more than once doesn't stack up several
        // Hide calls.
        TS_CP.onFinished.Clear();

        TS_CP.SetOnFinished(new EventDelegate.Callback(() =>
        {
            Hide();
        }));
        // Play(false) runs the scale tween backwards, and Hide runs when it ends.
        TS_CP.Play(false);
    }

    //隐藏自己并回到首页
    private void Hide()
    {
        // Deactivating the object will call OnEnable again the next time the panel is shown.
        NGUITools.SetActive(gameObject, false);
        //回到首页
        biaoti.curpanelname = "Panel_Menu";
    }

}
