/*
 * Handles the main screen's title bar: a back button that closes whichever panel curpanelname
 * names, a settings button, shop buttons, and gold and diamond counters with a floating +/-
 * animation. Start caches the Player and sets up the tweens, so goldUpdate and zuanshiupdate must
 * not run before Start. Each balance change goes through Player first, and the label is then
 * refreshed from Player's new value.
 */
using UnityEngine;

public class MainUI_biaotiBtnClick : MonoBehaviour {
	public string curpanelname;	//输入当前打开的界面名称，便于关闭功能

	[SerializeField]
	private GameObject menupanel;		//当前打开的主界面
	[SerializeField]
	private GameObject cankupanel;		//用于仓库界面
	[SerializeField]
	private GameObject setpanel;		//设置界面
	[SerializeField]
	private MainUI_ModelSelect modelselectpanel;	//模式选择界面
	[SerializeField]
	private GameObject panel_modelselect;		//这个模式也用于模式选择界面
	[SerializeField]
	private GameObject TaskPanel;			//玩家任务界面
	[SerializeField]
	private CheckPanel  CheckPanel;				//玩家签到  每月签到项目
	[SerializeField]
	private MainUI_SwitchPanel switchpanel;
	public Modelselecttemp modelselecttemp;
	[SerializeField]
	private chongzhipanel chongzhipanel;//充值界面
	public LoadingPanel loadingpanel;

	public TaoZuanPanel taozhuanpanel;//新手等级礼包。

	public TweenAlpha zuanshita;
	public TweenPosition zuanshitp;
	public TweenAlpha goldta;
	public TweenPosition goldtp;
	public UILabel goldlabel;
	public UILabel zuanshilabel;
	/// <summary>
	/// Set in Start and used only by the counter methods; the click handlers call
	/// Player.GetInstance() directly.
	/// </summary>
	private Player player;

	void Start(){
		player = Player.GetInstance();
		goldlabel.text = player.NumberToString(player.gold);
		zuanshilabel.text = player.NumberToString(player.zuanshi);

		// Each floating label rises from its scene position to 104 units above it; a label at y=20
		// moves to y=124.
		zuanshitp.from = zuanshitp.transform.localPosition;
		zuanshitp.to = new Vector3 (zuanshitp.from.x,zuanshitp.from.y+104,zuanshitp.from.z);
		goldtp.from = goldtp.transform.localPosition;
		goldtp.to = new Vector3 (goldtp.from.x,goldtp.from.y+104,goldtp.from.z);
		// Both floating labels start invisible, so nothing shows until a balance change plays
		// their alpha tween.
		zuanshitp.GetComponent<UILabel>().alpha=0;
		goldtp.GetComponent<UILabel>().alpha=0;

	}
	/// <summary>
	/// The name must match exactly; an unknown or empty name closes nothing, but the click sound
	/// still plays.
	/// </summary>
	public void BackClick(){
		if(curpanelname == "Panel_Menu"){
			loadingpanel.Startloading("StartUI");
		}else if(curpanelname == "Panel_canku"){
			// The warehouse panel's own PanelClose runs before the object is deactivated, and then
			// the view switches back to MenuPanel.
			cankupanel.GetComponent<MainUI_CanKuBtnClick>().PanelClose();
			NGUITools.SetActive(cankupanel,false);
			switchpanel.StartSwitch("MenuPanel");
		}else if(curpanelname == "ModelSelect"){
			modelselectpanel.ClosePanel();
		}else if(curpanelname == "Panel_ModelSelect"){
			NGUITools.SetActive(panel_modelselect, false);	
			NGUITools.SetActive(menupanel, true);
		}else if(curpanelname == "TaskPanel"){
			TaskPanel.GetComponent<MainUI_TaskPanel>().hide();
		}else if (curpanelname=="CheckPanel") {
			CheckPanel.closePanel();
		}else if(curpanelname == "chongzhipanel"){
			chongzhipanel.Hidepanel();
		}
		Player.GetInstance().AudioPlay("dianjianniu");
	}


	public void SetBtnClick(){
		NGUITools.SetActive(setpanel,true);
		setpanel.GetComponent<Setting_UI>().SetPanelShow();
		Player.GetInstance().AudioPlay("dianjianniu");
	}

	/*---------------------------------------- 货币增加和扣除的动画 ---------------------------------*/
	//true 代表增加 反之扣除
	public bool goldUpdate(int num, bool add){
		// Adding always succeeds. A deduction larger than the balance returns false and changes
		// neither gold nor the animation: gold 50 with num 80 returns false.
		if(add){
			player.goldAdd(num);
			goldta.GetComponent<UILabel>().text = "+" + player.NumberToString(num);
		}else{
			if(player.gold < num){
				return false;
			}
			player.UseGold(num);
			goldta.GetComponent<UILabel>().text = "-" + player.NumberToString(num);
		}
		// Both tweens are reset before they play, so the float restarts even if an earlier one is
		// still running.
		goldtp.ResetToBeginning();
		goldta.ResetToBeginning();
		goldta.Play(true);
		goldtp.Play(true);
		// The label shows the balance read back from Player, not a value computed here.
		goldlabel.text = player.NumberToString(player.gold);
		return true;
		
	}

	public bool zuanshiupdate(int num, bool add){
		if(add){
			player.zuanshiAdd(num);
			zuanshita.GetComponent<UILabel>().text = "+" + player.NumberToString(num);
		}else{
			// An equal balance is allowed: with zuanshi 100 and num 100, the deduction goes
			// through and leaves 0.
			if(player.zuanshi < num){
		
				return false;
			}
			player.Usezuanshi(num);
			zuanshita.GetComponent<UILabel>().text = "-" + player.NumberToString(num);
		}
		zuanshitp.ResetToBeginning();
		zuanshita.ResetToBeginning();
		zuanshita.Play(true);
		zuanshitp.Play(true);
		zuanshilabel.text = player.NumberToString(player.zuanshi);
		return true;
	}
	
	public void ZuanshiBuy(){
		// Opens the shared shop on its diamond tab; GoldBuy opens the same shop on the gold tab.
		LiBaoCenter.Getinstance.ShowShoppanel(shopTabType.diamond);
		Player.GetInstance().AudioPlay("dianjianniu");
	}
	public void GoldBuy(){
		LiBaoCenter.Getinstance.ShowShoppanel(shopTabType.gold);
		Player.GetInstance().AudioPlay("dianjianniu");
	}
	
	/*---------------------------------------- 货币增加和扣除的动画 ---------------------------------*/
}
