/*
 * Handles the warehouse panel's buttons: the three kind tabs, five slot clicks, and the equip,
 * unlock, upgrade and fast-upgrade actions. A tab click highlights its button and calls the
 * matching MainUI_CanKu sortBy, which calls menubuttoninit for slot 1. A slot click calls
 * menubuttoninit directly. menubuttoninit stores the 1-based slot in curclickpoint and the kind in
 * curtype, and it decides from Player data which action buttons show. The action handlers then act
 * on that stored slot through MainUI_CanKu. EquipLevelCanUp applies the level cap of 10 to the
 * upgrade, level-max, equip and fast-upgrade buttons, and two tweens slide in the cost panels for
 * upgrading and unlocking.
 */
using UnityEngine;

public class MainUI_CanKuBtnClick : MonoBehaviour {

    /// <summary>
    /// Kind tabs; their sprite names hold a "1" or "2" that the tab handlers swap to show which one
    /// is active.
    /// </summary>
    [SerializeField]
    private GameObject chaorenbtn;
    [SerializeField]
    private GameObject weaponbtn;
    [SerializeField]
    private GameObject carbtn;
    /// <summary>
    /// Action buttons, all hidden at the start of menubuttoninit and then switched on by slot
    /// state.
    /// </summary>
    [SerializeField]
    private GameObject equipbtn;
    
    [SerializeField]
    private GameObject unlockbtn;
    [SerializeField]
    private GameObject upbtn;

    [SerializeField]
    private GameObject UpmaxBtn;
    [SerializeField]
    private GameObject LevelMaxBtn;
    
    /// <summary>
    /// Highlighted tab, or null before the first tab click and after PanelClose.
    /// </summary>
    private GameObject curbtnclick;


    [SerializeField]
    private MainUI_CanKu maincanku;
    [SerializeField]
    private MainUI_CanKuItemWrap CanKuItemWrap;
    [SerializeField]
    private MainUI_SwitchPanel switchpanel;
    

	void Awake () {
	
	}
    public TweenPosition UpTP;
    public TweenPosition UnLockTP;
    /// <summary>
    /// Kind last passed to menubuttoninit. It is null until then, and in that case menubuttoninit
    /// matches no branch, so it only hides the action buttons and moves the mask.
    /// </summary>
    private string curtype;
    /// <summary>
    /// Slot object that currently shows the selection mask, as set by maskupdate.
    /// </summary>
    private GameObject curclickbutton;
	/// <summary>
	/// Builds both slide tweens from where the panels sit in the scene: the upgrade panel rises by
	/// its sprite height, and the unlock panel rises from one height below into place. E.g. at y =
	/// 0 with height 60, UpTP runs 0 → 60 and UnLockTP runs -60 → 0.
	/// </summary>
	void Start () {
        isfrist = false;
        UpTP.from = UpTP.transform.localPosition;
        UpTP.to = new Vector3(UpTP.from.x, UpTP.from.y + UpTP.GetComponent<UISprite>().height, UpTP.from.z);

        UnLockTP.to = UnLockTP.transform.localPosition;
        UnLockTP.from = new Vector3(UnLockTP.to.x, UnLockTP.to.y - UnLockTP.GetComponent<UISprite>().height, UnLockTP.to.z);
        NGUITools.SetActive(unlockbtn, false);
        UpTP.enabled = false;
        UpTP.Play(true);
    }
   
    //按钮事件，超人按钮
    public void chaorenbtnclick()
    {
        // The old tab is restored by replacing every "2" in its sprite name with "1", and the new
        // tab is marked by replacing "1" with "2"; e.g. "tab1" becomes "tab2". Clicking the tab
        // that is already active matches neither branch, so the slots aren't refilled.
        if (curbtnclick != null && curbtnclick != chaorenbtn)
        {
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("2", "1");
            curbtnclick = chaorenbtn;
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("1", "2");
            maincanku.sortBychaoren();
        }   
        else if (curbtnclick == null)
        {
            curbtnclick = chaorenbtn;
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("1", "2");
            maincanku.sortBychaoren();
        }
    }
    //按钮事件，武器按钮
    public void weaponbtnclick()
    {
        // Same tab switch as chaorenbtnclick for weapons, plus a click sound that plays even when
        // the tab is already active.
        if (curbtnclick != null && curbtnclick != weaponbtn)
        {
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("2", "1");
            curbtnclick = weaponbtn;
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("1", "2");
            maincanku.sortByweapon();
        }
        else if (curbtnclick == null)
        {
            curbtnclick = weaponbtn;
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("1", "2");
            maincanku.sortByweapon();
        }
		Player.GetInstance().AudioPlay("dianjianniu");
    }
    //按钮事件，护盾按钮
    public void carbtnclick()
    {
        // Same tab switch for cars, also with the click sound.
        if (curbtnclick != null && curbtnclick != carbtn)
        {
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("2", "1");
            curbtnclick = carbtn;
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("1", "2");
            maincanku.sortBycar();
        }
        else if (curbtnclick == null)
        {
            curbtnclick = carbtn;
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("1", "2");
            maincanku.sortBycar();
        }
		Player.GetInstance().AudioPlay("dianjianniu");
    }
    //装备按钮事件，调用函数
    public void equipbtnclick()
    {
        // After equipping, the equip button gives way to fast upgrade. EquipLevelCanUp then picks
        // the upgrade or level-max button, and under level 10 the cost panel slides in with the
        // price.
        maincanku.equip(curclickpoint);
        NGUITools.SetActive(equipbtn, false);
        NGUITools.SetActive(UpmaxBtn, true);
        if (EquipLevelCanUp(curclickpoint,curtype))
        {
            UpTP.ResetToBeginning();
            UpTP.Play(true);
            UPBtnDeal(curclickpoint, curtype, UpTP.transform.Find("Label").GetComponent<UILabel>(), UpTP.transform.Find("Sprite").GetComponent<UISprite>());
        }
		Player.GetInstance().AudioPlay("dianjianniu");
    }
    //卸下按钮事件，调用函数
    public void Unloadbtnclick()
    {
        maincanku.unload();
    }

    //升级按钮事件，调用函数
    public void UPbtnclick()
    {
       
        // EquipLevelCanUp runs whether or not up succeeded. Under level 10 it slides the cost
        // panel in again with the current price, and at 10 the upgrade button is swapped for
        // level-max.
        maincanku.up(curclickpoint);
        if (EquipLevelCanUp(curclickpoint, curtype))
        {
            UpTP.ResetToBeginning();
            UpTP.Play(true);
            UPBtnDeal(curclickpoint, curtype, UpTP.transform.Find("Label").GetComponent<UILabel>(), UpTP.transform.Find("Sprite").GetComponent<UISprite>());
        }
    }

    //解锁按钮事件，调用函数
    public void Unlockbtnclick()
    { 
            // On success, MainUI_CanKu.unlock calls menubuttoninit back, which rebuilds this
            // slot's buttons.
            maincanku.unlock(curclickpoint);      
    }


    private bool isfrist = false;
    //急速升级按钮事件，调用函数
    public void UpMax()
    {
        // Only opens ShowLiBao with 11; UpMaxSucess is what applies the fast upgrade to the stored
        // slot.
        LiBaoCenter.Getinstance.ShowLiBao(11);
    }
    public void UpMaxSucess()
    {
        // Applies the fast upgrade, then lets EquipLevelCanUp reset the upgrade, level-max and
        // fast-upgrade buttons. Its return value is ignored.
        maincanku.UpMax(curclickpoint);
        EquipLevelCanUp(curclickpoint, curtype);
        Player player = Player.GetInstance();
        // An unequipped item gets the equip button back after the level change.
        if (curtype == "chaoren")
        {
            if (player.chaorenid != player.Playeritems_chaoren[curclickpoint - 1].id)
            {
                NGUITools.SetActive(equipbtn, true);
            }
        }
        else if (curtype == "car")
        {
            if (player.carid != player.Playeritems_car[curclickpoint - 1].id)
            {
                NGUITools.SetActive(equipbtn, true);
            }
        }
        else if (curtype == "weapon")
        {
            if (player.weaponid != player.Playeritems_weapon[curclickpoint - 1].id)
            {
                NGUITools.SetActive(equipbtn, true);
            }
        }
    }
    //当面板结束时，防止bug，调用函数
    public void PanelClose()
    {
        // Restores the active tab's sprite and clears curbtnclick, so the next tab click takes the
        // null branch and highlights again.
        if (curbtnclick != null)
        {
            curbtnclick.GetComponent<UIButton>().normalSprite = curbtnclick.GetComponent<UIButton>().normalSprite.Replace("2", "1");
        }
        CanKuItemWrap.PanelPostionRest1();
        curbtnclick = null;
    }


    /// <summary>
    /// Selected slot, 1-based; slot 1 until a menubuttoninit call changes it.
    /// </summary>
    private int curclickpoint = 1;
    public void menubuttoninit(int point,string curtype,params bool[] args)
    {//init过程不考虑顶放
        // curclickpoint keeps the 1-based number for the action handlers. point becomes 0-based
        // for the Player arrays, and calls that want 1-based pass point + 1 or curclickpoint.
        curclickpoint = point;
        point--;
        this.curtype = curtype;
        Player player = Player.GetInstance();
        // Every action button is hidden first; each branch below switches on only what applies to
        // the slot.
        NGUITools.SetActive(UpmaxBtn, false);
        NGUITools.SetActive(upbtn, false);
        NGUITools.SetActive(unlockbtn, false);
        NGUITools.SetActive(equipbtn, false);
        NGUITools.SetActive(LevelMaxBtn, false);

        if (curtype == "chaoren")
        {          
            // An unlocked item gets fast upgrade. A locked one gets the unlock button, with its
            // cost panel slid in and its price and currency set.
            if (player.Playeritems_chaoren[point].unlock)
            {
                NGUITools.SetActive(UpmaxBtn, true);
            }
            else
            {
                NGUITools.SetActive(unlockbtn, true);
                UnLockTP.ResetToBeginning();
                UnLockTP.Play(true);
                unLockBtnDeal(curclickpoint, "chaoren", UnLockTP.transform.Find("Label").GetComponent<UILabel>(), UnLockTP.transform.Find("Sprite").GetComponent<UISprite>());
            }
            // The equipped check comes after the lock check. An equipped item shows upgrade and
            // fast upgrade, and EquipLevelCanUp may swap those for level-max at level 10.
            if (player.Playeritems_chaoren[point].id == player.chaorenid)
            {
                NGUITools.SetActive(UpmaxBtn, true);
                NGUITools.SetActive(upbtn, true);
                if (EquipLevelCanUp(point + 1, "chaoren"))
                {
                    UpTP.ResetToBeginning();
                    UpTP.Play(true);
                    UPBtnDeal(curclickpoint, "chaoren", UpTP.transform.Find("Label").GetComponent<UILabel>(), UpTP.transform.Find("Sprite").GetComponent<UISprite>());
                }
            }
            else if (player.Playeritems_chaoren[point].unlock)
            {
                NGUITools.SetActive(equipbtn, true);
                EquipLevelCanUp(point+1, "chaoren");              
                NGUITools.SetActive(upbtn, false);
            }
            else
            {
                NGUITools.SetActive(equipbtn, false);
            }
            
            //选择点击物品后，改变半身像
            if (args.Length <= 0 || args[0])
            {
                switchpanel.ShowModel(player.Playeritems_chaoren[point].id, "Canku");
            }

        }
        else if (curtype == "weapon")
        {
            if (player.Playeritems_weapon[point].unlock)
            {
                NGUITools.SetActive(UpmaxBtn, true);
            }
            else
            {
                NGUITools.SetActive(unlockbtn, true);
                UnLockTP.ResetToBeginning();
                UnLockTP.Play(true);
                unLockBtnDeal(curclickpoint, "weapon", UnLockTP.transform.Find("Label").GetComponent<UILabel>(), UnLockTP.transform.Find("Sprite").GetComponent<UISprite>());
            }
            // Weapon branch mirrors the chaoren one, and it also hides the equip button explicitly
            // when the weapon is equipped.
            if (player.Playeritems_weapon[point].id == player.weaponid)
            {
                NGUITools.SetActive(equipbtn, false);
                NGUITools.SetActive(UpmaxBtn, true);
                NGUITools.SetActive(upbtn, true);
                if (EquipLevelCanUp(point + 1, "weapon"))
                {
                    UpTP.ResetToBeginning();
                    UpTP.Play(true);
                    UPBtnDeal(curclickpoint, "weapon", UpTP.transform.Find("Label").GetComponent<UILabel>(), UpTP.transform.Find("Sprite").GetComponent<UISprite>());
                }
            }
            else if (player.Playeritems_weapon[point].unlock)
            {
                NGUITools.SetActive(equipbtn, true);
                EquipLevelCanUp(point+1, "weapon");      
                NGUITools.SetActive(upbtn, false);
            }
            else
            {
                NGUITools.SetActive(equipbtn, false);
            }
            //选择点击物品后，改变半身像
            if (args.Length <= 0 || args[0])
            {
                switchpanel.ShowModel(player.Playeritems_weapon[point].id, "Canku");
            }
        }
        else if (curtype == "car")
        {
            // Car branch mirrors the others, and it also hides the upgrade button when the car is
            // locked.
            if (player.Playeritems_car[point].unlock)
            {
                NGUITools.SetActive(UpmaxBtn, true);
            }
            else
            {
                NGUITools.SetActive(unlockbtn, true);
                NGUITools.SetActive(upbtn, false);
                UnLockTP.ResetToBeginning();
                UnLockTP.Play(true);
                unLockBtnDeal(curclickpoint, "car", UnLockTP.transform.Find("Label").GetComponent<UILabel>(), UnLockTP.transform.Find("Sprite").GetComponent<UISprite>());
            }
            if (player.Playeritems_car[point].id == player.carid)
            {
                NGUITools.SetActive(equipbtn, false);
                NGUITools.SetActive(UpmaxBtn, true);
                NGUITools.SetActive(upbtn, true);
                if (EquipLevelCanUp(point + 1, "car"))
                {
                    UpTP.ResetToBeginning();
                    UpTP.Play(true);
                    UPBtnDeal(curclickpoint, "car", UpTP.transform.Find("Label").GetComponent<UILabel>(), UpTP.transform.Find("Sprite").GetComponent<UISprite>());
                }
            }
            else if (player.Playeritems_car[point].unlock)
            {
                NGUITools.SetActive(equipbtn, true);
                EquipLevelCanUp(point+1, "car");        
                NGUITools.SetActive(upbtn, false);
            }
            else
            {
                NGUITools.SetActive(equipbtn, false);
            }
            //选择点击物品后，改变半身像
            if (args.Length <= 0|| args[0])
            {
                switchpanel.ShowModel(player.Playeritems_car[point].id, "Canku");
            }

        }
        // Moves the mask to the 0-based slot index.
        maskupdate(point);
    }

    private void maskupdate(int point)
    {
        // Clears the mask on the previously selected slot before marking the new one, so only one
        // slot carries it.
        if (curclickbutton != null)
        {
            NGUITools.SetActive(curclickbutton.transform.Find("mask").gameObject, false);
        }
        curclickbutton = maincanku.items[point];
        NGUITools.SetActive(curclickbutton.transform.Find("mask").gameObject, true);
    }
  
    /// <summary>
    /// Slot-click handlers for fixed slots 1 to 5, reusing the kind set by the last menubuttoninit.
    /// </summary>
    public void ItemClick1()
    {
        curclickpoint = 1;
        menubuttoninit(1,this.curtype);
    }
    public void ItemClick2()
    {
        curclickpoint = 2;
        menubuttoninit(2, this.curtype);
    }
    public void ItemClick3()
    {
        curclickpoint = 3;
        menubuttoninit(3, this.curtype);
    }
    public void ItemClick4()
    {
        curclickpoint = 4;
        menubuttoninit(4, this.curtype);
    }
    public void ItemClick5()
    {
        curclickpoint = 5;
        menubuttoninit(5, this.curtype);
    }
    public void ShowModel(int id,string type)
    {
        switchpanel.ShowModel(id,type);
	}

    /// <summary>
    /// Converts the 1-based point to the item's id, then back to an index with
    /// GetPointByIDInPlayeritems, and shows that index's upgrade price through NumberToString. The
    /// unit sprite is always gold, and an unknown type leaves id at 0.
    /// </summary>
    private void UPBtnDeal(int point, string type, UILabel label, UISprite sprite)
    {
        Player player = Player.GetInstance();
        sprite.spriteName = "jinbidanwei";     
        int id=0;
        if (type == "chaoren")
        {
            id = player.Playeritems_chaoren[point-1].id;
        }
        else if (type == "car")
        {
            id = player.Playeritems_car[point - 1].id;
        }
        else if (type == "weapon")
        {
            id = player.Playeritems_weapon[point - 1].id;
        }
        label.text = player.NumberToString (player.GetEquipUPMonyNeed(player.GetPointByIDInPlayeritems(id,type),type));
    }
    /// <summary>
    /// Resolves the id and index as UPBtnDeal does, then shows the unlock price. Money kind 1 gets
    /// the gold unit sprite, and kinds 2 and 3 both get the other sprite. Any other kind leaves the
    /// sprite unchanged.
    /// </summary>
    private void unLockBtnDeal(int point, string type, UILabel label, UISprite sprite)
    {
        Player player = Player.GetInstance();
        int id = 0;
        if (type == "chaoren")
        {
            id = player.Playeritems_chaoren[point-1].id;
        }
        else if (type == "car")
        {
            id = player.Playeritems_car[point-1].id;
        }
        else if (type == "weapon")
        {
            id = player.Playeritems_weapon[point-1].id;
        }
        int moneykind = player.GetEquipUnlockMoneyKind(player.GetPointByIDInPlayeritems(id, type), type);
        if (moneykind == 1)
        {
            sprite.spriteName = "jinbidanwei";
        }
        if (moneykind == 2)
        {
            sprite.spriteName = "zhuangshidanwei";
        }
        else if (moneykind == 3)
        {
            sprite.spriteName = "zhuangshidanwei";
        }
        label.text = player.NumberToString (player.GetEquipUnlockMonyNeed(player.GetPointByIDInPlayeritems(id,type),type));
    }
    /// <summary>
    /// point is 1-based. Below level 10, it shows upgrade, hides level-max and returns true; e.g.
    /// level 9 gives true and level 10 gives false. From 10, upgrade and fast upgrade are hidden.
    /// An equipped item shows level-max, and any other item shows equip. An unknown type returns
    /// false and changes nothing.
    /// </summary>
    private bool EquipLevelCanUp(int point, string type)
    {
        Player player = Player.GetInstance();
        //point应为真实值
        if (type == "chaoren")
        {
            if (player.Playeritems_chaoren[point - 1].level < 10)
            {
                upbtn.SetActive(true);
                LevelMaxBtn.SetActive(false);
                return true;
            }
            upbtn.SetActive(false);
            if (player.Playeritems_chaoren[point-1].id == player.chaorenid)
            {
                LevelMaxBtn.SetActive(true);
            }
            else
            {
                LevelMaxBtn.SetActive(false);
                equipbtn.SetActive(true);
            }
            UpmaxBtn.SetActive(false);
            return false;
            
        }
        else if (type == "car")
        {
            if (player.Playeritems_car[point - 1].level < 10)
            {
                upbtn.SetActive(true);
                LevelMaxBtn.SetActive(false);
                return true;
            }
            upbtn.SetActive(false);
            if (player.Playeritems_car[point-1].id == player.carid)
            {
                LevelMaxBtn.SetActive(true);
            }
            else
            {
                LevelMaxBtn.SetActive(false);
                equipbtn.SetActive(true);
            }
            UpmaxBtn.SetActive(false);
            return false;
        }
        else if (type == "weapon")
        {
            if (player.Playeritems_weapon[point - 1].level < 10)
            {
                upbtn.SetActive(true);
                LevelMaxBtn.SetActive(false);
                return true;
            }
            upbtn.SetActive(false);
            if (player.Playeritems_weapon[point-1].id == player.weaponid)
            {
                LevelMaxBtn.SetActive(true);
            }
            else
            {
                LevelMaxBtn.SetActive(false);
                equipbtn.SetActive(true);
            }
            UpmaxBtn.SetActive(false);
            return false;
        }
        return false;
    }
}
