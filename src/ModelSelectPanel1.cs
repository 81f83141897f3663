/*
 * Drives a stage-selection panel whose layout depends on the player's current game mode. Story
 * mode shows paged stage tiles, while the other two modes hide them and show a best-score label
 * instead. OnEnable reads the Player singleton and sets the widgets for the mode. In story mode it
 * then builds every tile through GuankaInit and pages forward toward the newest unlocked stage,
 * and in every mode it finishes by refreshing the item counts. Tile clicks move a highlight mask
 * and set CurSelectguanka; DescribeUpdate uses that value to pick the description sprite, and
 * StartGame uses it to choose the story scene to load.
 */
using UnityEngine;

public class ModelSelectPanel1 : MonoBehaviour {
	/// <summary>
	/// Page indicator dots, indexed by CurPage; paging writes to dains[CurPage] and its neighbour,
	/// so there must be one entry per reachable page.
	/// </summary>
	public GameObject[] dains;
	/// <summary>
	/// Stage tiles in order, where index i is stage i+1; each tile needs children named mask,
	/// newbg, newico, xing1, xing2, xing3, curlevel and lock, which are looked up by name.
	/// </summary>
	public Transform[] guankas;
	/// <summary>
	/// Four item slots, each with a "Sprite" child holding a "Sprite/Label" count; ItemInit reads
	/// indices 0 to 3.
	/// </summary>
	public GameObject[] items;
	public UISprite describeico;//关卡描述

	//剧情模式
	public GameObject StoryGuankaPanel;
	/// <summary>
	/// Containers that slide together when the page changes; each tween's target is shifted by
	/// PageWigth per page.
	/// </summary>
	public TweenPosition[] GuankaParents;
	public GameObject NextBtn;
	public GameObject FowardBtn;
	//挑战模式
	public GameObject tiaozhanmoshi;
	//无尽模式
	public GameObject wujinmoshi;

	public MainUI_biaotiBtnClick biaoti;

	private Player player;
	/// <summary>
	/// Tile whose mask is currently shown. Every Guanka click hides this tile's mask first, so it
	/// must already be set, by GuankaInit or by the stage-32 branch, before the first click.
	/// </summary>
	private Transform CurClickGuanka;
	/// <summary>
	/// Zero-based page with six tiles per page. OnEnable never resets it, so the page reached
	/// earlier is kept when the panel is enabled again.
	/// </summary>
	private int CurPage = 0;
	private int CurSelectguanka = 0;//当前选中的关卡

	/// <summary>
	/// Local-space distance that one page turn adds to or subtracts from each tween target.
	/// </summary>
	private float PageWigth = 548f;
	/// <summary>
	/// Counts StartGame presses; it is reset to 0 only when a start is refused.
	/// </summary>
	private int startgamecount = 0;

	public LoadingPanel loadingpanel;

    private void OnEnable()
    {
		biaoti.curpanelname = "Panel_ModelSelect";
        player = Player.GetInstance();
        if(player.GameModel == "StoryModel")
        {
            NGUITools.SetActive(NextBtn,true);
            NGUITools.SetActive(FowardBtn,true);
            NGUITools.SetActive(StoryGuankaPanel,true);
            DianShow(true);
			NGUITools.SetActive(describeico.transform.Find("scoreico").gameObject, false);
			describeico.gameObject.SetActive(true);
			wujinmoshi.SetActive(false);
			tiaozhanmoshi.SetActive(false);
            StroyModelInit();
        }
        else if(player.GameModel == "UnlimitedModel")
        {
            // Unlimited mode hides the story widgets and paging and shows the wujinmoshi label
            // with player.wujinmoshiscore; the description gets a fixed sprite.
            NGUITools.SetActive(NextBtn, false);
            NGUITools.SetActive(FowardBtn, false);
            NGUITools.SetActive(StoryGuankaPanel, false);
            DianShow(false);
			wujinmoshi.SetActive(true);
            tiaozhanmoshi.SetActive(false);
			wujinmoshi.transform.Find("Label").GetComponent<UILabel>().text = player.wujinmoshiscore.ToString();
			describeico.gameObject.SetActive(true);
			NGUITools.SetActive(describeico.transform.Find("scoreico").gameObject, false);
			describeico.spriteName = "xuanzheguankaN_wJJ";
        }
        else if(player.GameModel == "ChallengeModel")
        {
            // Challenge mode mirrors the unlimited branch, using the tiaozhanmoshi label and
            // player.tiaozhanmoshiscore.
            NGUITools.SetActive(NextBtn, false);
            NGUITools.SetActive(FowardBtn, false);
            NGUITools.SetActive(StoryGuankaPanel, false);
            DianShow(false);
            tiaozhanmoshi.SetActive(true);
            wujinmoshi.SetActive(false);
			describeico.gameObject.SetActive(true);
			NGUITools.SetActive(describeico.transform.Find("scoreico").gameObject, false);
            tiaozhanmoshi.transform.Find("Label").GetComponent<UILabel>().text = player.tiaozhanmoshiscore.ToString();
			describeico.spriteName = "xuanzheguankaN_TZZ";
        }
		// Runs in every mode, including a GameModel that matches none of the three strings; in
		// that case only the item counts are refreshed.
		ItemInit ();

	}
    void Awake()
    {
        player = Player.GetInstance();
    }
    /// <summary>
    /// Negative entries in guankapassrecord are treated as zero stars, so only a positive record
    /// marks a stage as passed; the record must have at least guankas.Length entries.
    /// </summary>
    void StroyModelInit()
    {
        for (int i = 0; i < guankas.Length; i++)
        {
            if(player.guankapassrecord[i] < 0)
            {
                GuankaInit(guankas[i], 0, i);
            }
            else
            {
                GuankaInit(guankas[i], player.guankapassrecord[i], i);
            }
        }
        // If stage 32 is already passed, no tile meets GuankaInit's "just unlocked" rule, so the
        // last tile is selected and masked here instead.
        if (player.curmaxlevel == 32 && player.guankapassrecord[31] > 0)
            {
                DescribeUpdate(31);
                CurClickGuanka = guankas[31];
                CurSelectguanka = 31;
                NGUITools.SetActive(guankas[31].Find("mask").gameObject, true);
            }

        // These checks run in order and each one sees the page the previous one reached. For
        // example, starting on page 0 with curmaxlevel 14: the first check moves to page 1, the
        // second to page 2, and the >18 check fails. Stage 14 is index 13, which is on page 2
        // (indices 12–17). Each page move also plays the click sound.
        if (player.curmaxlevel > 6 && CurPage == 0)
        {
			
            NextBtnClick();
        }
        if (player.curmaxlevel > 12 && CurPage == 1)
        {
            NextBtnClick();
        }
		if (player.curmaxlevel > 18 && CurPage == 2)
        {
            NextBtnClick();
        }
        if (player.curmaxlevel > 24 && CurPage == 3)
        {
            NextBtnClick();
        }
        if (player.curmaxlevel > 30 && CurPage == 4)
        {
            NextBtnClick();
        }
    }

	/// <summary>
	/// 关卡初始化
	/// </summary>
	void GuankaInit(Transform t,int xinghave,int curindex)
	{
        // Every marker except lock is cleared first, so a tile reused across enables shows only
        // the state chosen below; lock is set in each branch instead.
        NGUITools.SetActive(t.Find("mask").gameObject, false);
        NGUITools.SetActive(t.Find("newbg").gameObject, false);
        NGUITools.SetActive(t.Find("newico").gameObject, false);
        NGUITools.SetActive(t.Find("xing1").gameObject, false);
        NGUITools.SetActive(t.Find("xing2").gameObject, false);
        NGUITools.SetActive(t.Find("xing3").gameObject, false);
		NGUITools.SetActive(t.Find("curlevel").gameObject, false);

        // xinghave is the star count: 1 shows xing1, 2 adds xing2, and 3 or more shows all three.
        if (xinghave > 0)//已经通关
        {
            NGUITools.SetActive(t.Find("lock").gameObject, false);
			NGUITools.SetActive(t.Find("curlevel").gameObject, true);

			// Stage 20 takes a sprite name with a "(1)" suffix; any other stage appends its stage
			// number, so index 4 gives "xuanzheguankaN_a5".
			if(curindex+1 ==20)
			{
				t.Find("curlevel").GetComponent<UISprite> ().spriteName = "xuanzheguankaN_a"+(curindex+1).ToString ()+"(1)";

			}
			else{
				
			t.Find("curlevel").GetComponent<UISprite> ().spriteName = "xuanzheguankaN_a"+(curindex+1).ToString ();
			}
            if (xinghave > 0)
            {
                NGUITools.SetActive(t.Find("xing1").gameObject, true);
            }
            if (xinghave > 1)
            {
                NGUITools.SetActive(t.Find("xing2").gameObject, true);
            }
            if (xinghave > 2)
            {
                NGUITools.SetActive(t.Find("xing3").gameObject, true);
            }
        }
        else if (player.curmaxlevel == curindex + 1)//刚解锁
        {
            // An unpassed tile whose stage number equals curmaxlevel is the newly unlocked one. It
            // is masked, given the new markers, made the current selection, and shown in the
            // description.
            NGUITools.SetActive(t.Find("lock").gameObject, false);
            NGUITools.SetActive(t.Find("mask").gameObject, true);
			NGUITools.SetActive(t.Find("curlevel").gameObject, true);

			t.Find("curlevel").GetComponent<UISprite> ().spriteName = "xuanzheguankaN_b"+(curindex+1).ToString ();
            NGUITools.SetActive(t.Find("newbg").gameObject, true);
            NGUITools.SetActive(t.Find("newico").gameObject, true);

            DescribeUpdate(curindex);
            CurClickGuanka = t;
            CurSelectguanka = curindex;
        }
        else//未解锁
        {
            // Locked tiles can still be clicked and selected; StartGame refuses them by comparing
            // CurSelectguanka with curmaxlevel.
            NGUITools.SetActive(t.Find("lock").gameObject, true);
        }
	}
    void DescribeUpdate(int curindex)
    {

        // storymodeldatas is indexed by stage number (curindex+1), not by tile index, matching
        // StartGame's lookup through curtrackid. A type other than 1–4 leaves the previous
        // spriteName with the score icon hidden.
        int Type = player.storymodeldatas[curindex+1].type;
		NGUITools.SetActive(describeico.transform.Find("scoreico").gameObject, false);
        if (Type == 1)
        {
			describeico.spriteName = "xuanzheguankaN_3000";
			NGUITools.SetActive(describeico.transform.Find("scoreico").gameObject, true);

			// The score-icon variant repeats every 16 stages: stages 1/17, 5/21, 9/25 and 13/29
			// take _1 to _4. Any other type-1 stage keeps whichever score sprite was set last.
			if(curindex+1==1||curindex+1==17)
			{
				describeico.transform.Find("scoreico").GetComponent<UISprite>().spriteName = "xuanzheguankaN_3000_1";
			}
			else if(curindex+1==5||curindex+1==21)
			{
				describeico.transform.Find("scoreico").GetComponent<UISprite>().spriteName = "xuanzheguankaN_3000_2";

			}
			else if(curindex+1==9||curindex+1==25)
			{
				describeico.transform.Find("scoreico").GetComponent<UISprite>().spriteName = "xuanzheguankaN_3000_3";

			}
			else if(curindex+1==13||curindex+1==29)
			{
				describeico.transform.Find("scoreico").GetComponent<UISprite>().spriteName = "xuanzheguankaN_3000_4";

			}
        }
        else if (Type == 2)
        {
			describeico.spriteName = "xuanzheguankaN_10";
        }
        else if (Type == 3)
        {
			describeico.spriteName = "xuanzheguankaN_30";
        }
        else if (Type == 4)
        {
			describeico.spriteName = "xuanzheguankaN_boss";
        }
    }

	/// <summary>
	/// 道具初始化
	/// </summary>
	public void ItemInit()
	{
		// Public and may run before Awake or OnEnable has fetched the singleton, so it fetches it
		// itself if needed.
		if(player == null)
		{
			player = Player.GetInstance();
		}
		// Each slot's badge is shown with its count only when the count is positive; zero or a
		// negative count hides it.
		if(player.item1num > 0)
		{
			NGUITools.SetActive(items[0].transform.Find("Sprite").gameObject, true);
			items[0].transform.Find("Sprite/Label").GetComponent<UILabel>().text = player.item1num.ToString();
		}
		else
		{
			NGUITools.SetActive(items[0].transform.Find("Sprite").gameObject, false);

		}

		if(player.item2num > 0)
		{
			NGUITools.SetActive(items[1].transform.Find("Sprite").gameObject, true);
			items[1].transform.Find("Sprite/Label").GetComponent<UILabel>().text = player.item2num.ToString();
		}
		else
		{
			NGUITools.SetActive(items[1].transform.Find("Sprite").gameObject, false);
		}

		if(player.item3num > 0)
		{
			NGUITools.SetActive(items[2].transform.Find("Sprite").gameObject, true);
			items[2].transform.Find("Sprite/Label").GetComponent<UILabel>().text = player.item3num.ToString();
		}
		else
		{
			NGUITools.SetActive(items[2].transform.Find("Sprite").gameObject, false);
		}

		if(player.item4num > 0)
		{
			NGUITools.SetActive(items[3].transform.Find("Sprite").gameObject, true);
			items[3].transform.Find("Sprite/Label").GetComponent<UILabel>().text = player.item4num.ToString();
		}
		else
		{
			NGUITools.SetActive(items[3].transform.Find("Sprite").gameObject, false);
		}
	}

	/// <summary>
	/// 点显示
	/// </summary>
	/// <param name="Show">If set to <c>true</c> show.</param>
	void DianShow(bool Show)
	{
		for(int i = 0 ; i < dains.Length; i++)
		{
			NGUITools.SetActive (dains [i], Show);
		}

	}

	void Pageinit()
	{
		for(int i =0; i < GuankaParents.Length; i++)
		{
			// Same shift as one NextBtnClick step, but CurPage is not changed here.
			GuankaParents[i].to = new Vector3(GuankaParents[i].to.x - PageWigth, 0f , 0f);
			GuankaParents[i].from = GuankaParents[i].transform.localPosition;
			GuankaParents[i].ResetToBeginning ();
		}
		for(int i = 0 ;i < GuankaParents.Length; i++)
		{
			GuankaParents [i].Play (true);
		}
		dains [CurPage].GetComponent<UISprite> ().spriteName = "xuanzheguankaN_XZ";
		dains [CurPage-1].GetComponent<UISprite> ().spriteName = "xuanzheguankaN_KX";
	}

	/// <summary>
	/// 下一页按钮点击
	/// </summary>
	public void NextBtnClick()
	{
		// CurPage stops at 5, which gives pages 0–5 of six tiles each.
		if(CurPage < 5)
		{
			CurPage++;
			for(int i =0; i < GuankaParents.Length; i++)
			{
				// The new target is derived from the previous target, not from the current
				// position. A click during a running tween therefore still ends one page further:
				// to.x goes 0 → -548 → -1096 after two quick clicks. Starting "from" at the
				// current position keeps the motion continuous.
				GuankaParents[i].to = new Vector3(GuankaParents[i].to.x - PageWigth, 0f , 0f);
				GuankaParents[i].from = GuankaParents[i].transform.localPosition;
				GuankaParents[i].ResetToBeginning ();
			}
			// All tweens are reset before any plays, so the containers start moving together.
			for(int i = 0 ;i < GuankaParents.Length; i++)
			{
				GuankaParents [i].Play (true);
			}
			// The dot for the new page gets one sprite and the previous page's dot the other.
			dains [CurPage].GetComponent<UISprite> ().spriteName = "xuanzheguankaN_XZ";
			dains [CurPage-1].GetComponent<UISprite> ().spriteName = "xuanzheguankaN_KX";
		}
		// The click sound plays even when already on the last page.
		Player.GetInstance ().AudioPlay ("dianjianniu");
	}
	/// <summary>
	/// 上一页按钮点击
	/// </summary>
	public void ForwardBtnClick()
	{
		// Mirror of NextBtnClick: CurPage stops at 0 and each target moves +PageWigth.
		if(CurPage > 0)
		{
			CurPage--;
			for(int i =0; i < GuankaParents.Length; i++)
			{
				GuankaParents[i].to = new Vector3(GuankaParents[i].to.x + PageWigth, 0f , 0f);
				GuankaParents[i].from = GuankaParents[i].transform.localPosition;
				GuankaParents[i].ResetToBeginning ();
			}
			for(int i = 0 ;i < GuankaParents.Length; i++)
			{
				GuankaParents [i].Play (true);
			}
			dains [CurPage].GetComponent<UISprite> ().spriteName = "xuanzheguankaN_XZ";
			dains [CurPage+1].GetComponent<UISprite> ().spriteName = "xuanzheguankaN_KX";
		}
		Player.GetInstance ().AudioPlay ("dianjianniu");
	}


	//开始按钮点击
	public void StartGame()
	{
		// Only the first press does anything, including the click sound; later presses are ignored
		// so a scene is never loaded twice. A locked stage, or a mode with no attempts left,
		// refuses the press and gives it back.
		startgamecount++;
		if(startgamecount == 1)
		{
			// These two calls run before the mode check, so they happen even when the press is
			// then refused.
			Player.GetInstance().SuitCancel();
			Player.GetInstance().AttributeUpdate();
            if (player.GameModel == "StoryModel")
            {
                // CurSelectguanka is zero-based while curmaxlevel is a stage number, so index 4
                // (stage 5) is accepted once curmaxlevel is at least 5.
                if (CurSelectguanka < player.curmaxlevel)
                {
					player.UseItemUse(1, 1);
					player.UseItemUse(2, 1);
					// curtrackid holds the one-based stage number, and storymodeldatas is indexed
					// by it.
					player.curtrackid = CurSelectguanka + 1;
					player.SuitAddition();
                    player.CurSceneName = player.storymodeldatas[player.curtrackid].sceneid.ToString();
                    // Stage 1 loads GreenhandScene while IsGreenHandTishi is false, and
                    // CurSceneName is overwritten with "1" in that case.
                    if(player.curtrackid == 1 && !player.IsGreenHandTishi)

                    {
                        player.CurSceneName = "1";
                        loadingpanel.Startloading("GreenhandScene");
                    }
                    else
                    {
                        loadingpanel.Startloading(player.storymodeldatas[player.curtrackid].sceneid.ToString());

                    }
                }
                else
                {
                    // Resetting the counter lets a later press be accepted.
                    startgamecount = 0;
                }
            }
            else if (player.GameModel == "UnlimitedModel")
            {
                if (player.UnlimitedModelHave > 0)
                {
                    // Random.Range with int arguments excludes the upper bound, so the scene is
                    // "1" to "4".
                    int sceneIndex = Random.Range(1, 5);
                    player.CurSceneName = sceneIndex.ToString();
                    player.UseItemUse(1, 1);
                    player.UseItemUse(2, 1);
                    player.SuitAddition();
                    // Unlimited mode passes 2 here, while challenge passes 1 and calls it after
                    // Startloading.
                    player.taozhancountuse(2);
                    loadingpanel.Startloading(sceneIndex.ToString());
                }
                else
                {
                    Debug.Log("语法错误或者作弊");
                    startgamecount = 0;
                }
            }
            else if(player.GameModel == "ChallengeModel")
            {
                if(player.ChallengeModelHave > 0)
                {
                    int sceneIndex = Random.Range(1, 5);
                    player.CurSceneName = sceneIndex.ToString();
                    player.UseItemUse(1, 1);
                    player.UseItemUse(2, 1);
                    player.SuitAddition();
                    loadingpanel.Startloading(sceneIndex.ToString());
                    player.taozhancountuse(1);
                }
                else
                {
                    Debug.Log("语法错误或者作弊");
                    startgamecount = 0;

                }
            }
			Player.GetInstance ().AudioPlay ("dianjianniu");
		}
		
	}

	/// <summary>
	/// 关卡点击
	/// </summary>
	public void Guanka1Click()
	{

		// Each slot handler maps its slot on the current page to tile CurPage*6 + slot; for
		// example, Guanka3Click on page 2 selects index 14, which is stage 15. The previous mask
		// is hidden before the new one is shown.
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, false);
		CurClickGuanka = guankas [CurPage * 6];
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, true);
		CurSelectguanka = CurPage * 6;
        DescribeUpdate(CurSelectguanka);
	}
	public void Guanka2Click()
	{
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, false);
		// Second slot on the page: index CurPage*6 + 1.
		CurClickGuanka = guankas [CurPage * 6 + 1];
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, true);
		CurSelectguanka = CurPage * 6 + 1;
        DescribeUpdate(CurSelectguanka);
	}
	public void Guanka3Click()
	{
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, false);
		CurClickGuanka = guankas [CurPage * 6 +2];
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, true);
		CurSelectguanka = CurPage * 6 + 2;
        DescribeUpdate(CurSelectguanka);
	}
	public void Guanka4Click()
	{
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, false);
		CurClickGuanka = guankas [CurPage * 6 +3];
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, true);
		CurSelectguanka = CurPage * 6 + 3;
        DescribeUpdate(CurSelectguanka);
	}
	public void Guanka5Click()
	{
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, false);
		CurClickGuanka = guankas [CurPage * 6 +4];
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, true);
		CurSelectguanka = CurPage * 6 + 4;
        DescribeUpdate(CurSelectguanka);
	}
	public void Guanka6Click()
	{
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, false);
		// Sixth slot; on page 5 this is index 35, so that page needs guankas to hold 36 tiles.
		CurClickGuanka = guankas [CurPage * 6 +5];
		NGUITools.SetActive (CurClickGuanka.Find ("mask").gameObject, true);
		CurSelectguanka = CurPage * 6 + 5;
        DescribeUpdate(CurSelectguanka);
	}

}
