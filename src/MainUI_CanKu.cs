/*
 * Drives the warehouse panel's item slots for three item kinds, "chaoren", "weapon" and "car",
 * with the kind held in cursorttype. A sortBy method fills the slots in items from the matching
 * Player array and data table, marks the equipped and locked slots, and selects slot 1 through
 * MainUI_CanKuBtnClick.menubuttoninit. The equip, unlock, up and UpMax handlers take a 1-based
 * slot number and pass it to Player as a 0-based index. They then refresh only that slot's level
 * pips and stat label. After equip or unlock, a per-kind flag is set, so that kind's Player sort
 * runs at the next sortBy call for it rather than at once.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 代码读取存储的数据
/// </summary>
public class MainUI_CanKu : MonoBehaviour {

	/// <summary>
	/// Player singleton, fetched in Awake so it is already set when OnEnable calls the three sorts.
	/// </summary>
	private Player player;
    [SerializeField]
    private TweenPostionInitState TPInitState;
    [SerializeField]
    private MainUI_biaotiBtnClick mainbiaoti;
    [SerializeField]
    private MainUI_CanKuItemWrap wrap;
    [SerializeField]
    private MainUI_Menu menu;

    /// <summary>
    /// Kind now shown, "chaoren", "weapon" or "car"; each sortBy sets it, and it is passed to
    /// Player and to menubuttoninit so both read the same array.
    /// </summary>
    private string cursorttype;
    /// <summary>
    /// Slot whose equipico equip hides before showing the new one; each sortBy resets it to
    /// items[0].
    /// </summary>
    private GameObject curequip;

    /// <summary>
    /// Effect object switched off and on again by UpMax, unlock and up.
    /// </summary>
    public GameObject LevelUpEffect;
    /// <summary>
    /// Slot objects in display order; slot i shows entry i of the current kind's Player array. Each
    /// slot needs children itemname, HP, Skillico, lockico, LV, equipico and mask, because Find
    /// results are used without null checks.
    /// </summary>
    public List<GameObject> items=new List<GameObject>();


    /// <summary>
    /// Per-kind flags set by equip, unlock or the SortInit setters; the next sortBy for that kind
    /// runs the Player sort and clears the flag.
    /// </summary>
    private bool chaorenupdate=false;
    private bool weaponupdate = false;
    private bool carupdate = false;

	void Awake () {
        player = Player.GetInstance();
	}
    /// <summary>
    /// Each time the panel is enabled, it registers itself as the current panel on the title bar
    /// and runs all three Player sorts, whatever the flags say. The flags are left as they are.
    /// </summary>
    void OnEnable()
    {
        mainbiaoti.curpanelname = "Panel_canku";
        player.chaorensort();
        player.carsort();
        player.weaponsort();
    }
  
    void Init()
    {
        sortBychaoren();
    }

    /// <summary>
    /// Fills the slots from Playeritems_chaoren in array order, slot p from array index p, so items
    /// needs at least as many entries as the array or the indexing throws.
    /// </summary>
    public void sortBychaoren()
    {
        {
            curequip = items[0];
            cursorttype = "chaoren";
            bool firstslotdone = false;
            // All equip icons are hidden first because the loop below only reaches slots under the
            // array's length. Slots past it would otherwise keep an icon from a kind shown
            // earlier.
            EquipIcoHide();
            // The sort is deferred to here, so equip or unlock doesn't re-sort while the slots
            // still show the order they were filled from.
            if (chaorenupdate)
            {
                player.chaorensort();
                chaorenupdate = false;
            }
            for (int p = 0; p < player.Playeritems_chaoren.Length; p++)
            {
                // Chaoren ids index chaorendatas directly, while weapon and car ids are offset by
                // 20 and 10 before indexing their tables.
                items[p].transform.Find("itemname").GetComponent<UISprite>().spriteName = player.chaorendatas[player.Playeritems_chaoren[p].id].iconame;
                NGUITools.SetActive(items[p].transform.Find("HP").gameObject, false);
                // Chaoren slots show a skill icon in place of the HP badge that weapon and car
                // slots use.
                NGUITools.SetActive(items[p].transform.Find("Skillico").gameObject,true);
                items[p].transform.Find("Skillico/Sprite").GetComponent<UISprite>().spriteName = player.chaorendatas[player.Playeritems_chaoren[p].id].skilliconame;
                if (player.Playeritems_chaoren[p].unlock)
                {
                    NGUITools.SetActive(items[p].transform.Find("lockico").gameObject, false);
                    LvShow(items[p].transform.Find("LV"), player.Playeritems_chaoren[p].level);
                }
                else
                {
                    NGUITools.SetActive(items[p].transform.Find("lockico").gameObject, true);
                    items[p].transform.Find("LV").gameObject.SetActive(false);
                }
                // Only a positive chaorenid marks a slot, so a value of 0 or less leaves every
                // equip icon off.
                if (player.chaorenid > 0 && player.chaorenid == player.Playeritems_chaoren[p].id)
                {
                    NGUITools.SetActive(items[p].transform.Find("equipico").gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(items[p].transform.Find("equipico").gameObject, false);
                }
                // Only p = 0 takes this branch. It opens the button menu for slot 1 through
                // infoinit, which also switches the displayed model, and gives that slot the
                // selection mask. Every other filled slot's mask is cleared. With an empty array,
                // no slot is selected.
                if (!firstslotdone)
                {
                    infoinit(p);
                    firstslotdone = true;
                    NGUITools.SetActive(items[p].transform.Find("mask").gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(items[p].transform.Find("mask").gameObject, false);
                }
            }
            // Resets the scroll position after refilling, so the list starts from its first slot.
            wrap.PanelPostionRest();
        }
    }


    /// <summary>
    /// Same flow as sortBychaoren for weapons. A weapon's data row is weapondatas[id - 20], and the
    /// HP badge shows damage instead of a skill icon.
    /// </summary>
    public void sortByweapon()
    {
        {
            curequip = items[0];
            cursorttype = "weapon";
            bool firstslotdone = false;
            EquipIcoHide();
            if (weaponupdate)
            {
                player.weaponsort();
                weaponupdate = false;
            }

            for (int p = 0; p < player.Playeritems_weapon.Length; p++)
            {
                items[p].transform.Find("itemname").GetComponent<UISprite>().spriteName = player.weapondatas[player.Playeritems_weapon[p].id - 20].iconame;
                items[p].transform.Find("HP").GetComponent<UISprite>().spriteName = "shanghaizhi";
                // Damage is Hurt_Base + level × HurtAdd; e.g. base 50, add 5 at level 3 gives 65.
                items[p].transform.Find("HP/Label").GetComponent<UILabel>().text = (player.weapondatas[player.Playeritems_weapon[p].id - 20].Hurt_Base + player.Playeritems_weapon[p].level * player.weapondatas[player.Playeritems_weapon[p].id - 20].HurtAdd).ToString();
                NGUITools.SetActive(items[p].transform.Find("HP").gameObject, true);
                NGUITools.SetActive(items[p].transform.Find("Skillico").gameObject,false);
                if (player.Playeritems_weapon[p].unlock)
                {
                    NGUITools.SetActive(items[p].transform.Find("lockico").gameObject, false);
                    LvShow(items[p].transform.Find("LV"), player.Playeritems_weapon[p].level);
                }
                else
                {
                    NGUITools.SetActive(items[p].transform.Find("lockico").gameObject, true);
                    items[p].transform.Find("LV").gameObject.SetActive(false);
                }
                if (player.weaponid > 0 && player.weaponid == player.Playeritems_weapon[p].id)
                {
                    NGUITools.SetActive(items[p].transform.Find("equipico").gameObject, true);
                }
                else
                {  
                    NGUITools.SetActive(items[p].transform.Find("equipico").gameObject, false);
                }
                if (!firstslotdone)
                {
                    infoinit(p);
                    firstslotdone = true;
                    NGUITools.SetActive(items[p].transform.Find("mask").gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(items[p].transform.Find("mask").gameObject, false);
                }
            }
            wrap.PanelPostionRest();
        }
    }

    /// <summary>
    /// Same flow for cars, with data row carDatas[id - 10] and the badge showing HP.
    /// </summary>
    public void sortBycar()
    {
        {
            curequip = items[0];
            cursorttype = "car";
            bool firstslotdone = false;
            EquipIcoHide(); 
            if (carupdate)
            {
                player.carsort();
                carupdate = false;
            }
            for (int p = 0; p < player.Playeritems_car.Length; p++)
            {
                items[p].transform.Find("itemname").GetComponent<UISprite>().spriteName = player.carDatas[player.Playeritems_car[p].id - 10].iconame;
                items[p].transform.Find("HP").GetComponent<UISprite>().spriteName = "shengmingzhi";
                // HP is HP_Base + level × HPAdd; e.g. base 200, add 20 at level 4 gives 280.
                items[p].transform.Find("HP/Label").GetComponent<UILabel>().text = (player.carDatas[player.Playeritems_car[p].id - 10].HP_Base + player.Playeritems_car[p].level * player.carDatas[player.Playeritems_car[p].id - 10].HPAdd).ToString();
                NGUITools.SetActive(items[p].transform.Find("HP").gameObject, true);
                NGUITools.SetActive(items[p].transform.Find("Skillico").gameObject, false);
                if (player.Playeritems_car[p].unlock)
                {
                    NGUITools.SetActive(items[p].transform.Find("lockico").gameObject, false);
                    LvShow(items[p].transform.Find("LV"), player.Playeritems_car[p].level);
                }
                else
                {
                    NGUITools.SetActive(items[p].transform.Find("lockico").gameObject, true);
                    items[p].transform.Find("LV").gameObject.SetActive(false);
                }
                if (player.carid > 0&&player.carid == player.Playeritems_car[p].id)
                {
                    NGUITools.SetActive(items[p].transform.Find("equipico").gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(items[p].transform.Find("equipico").gameObject, false);
                }
                if (!firstslotdone)
                {
                    infoinit(p);
                    firstslotdone = true;
                    NGUITools.SetActive(items[p].transform.Find("mask").gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(items[p].transform.Find("mask").gameObject, false);
                }
            }
            wrap.PanelPostionRest();
        }
    }
    //玩家选择使用场上物品
    public void equip(int point)
    {
        // point is 1-based, so point 1 is items[0]. The icon is cleared on curequip, which after a
        // sortBy is items[0], and is then shown on the chosen slot.
        NGUITools.SetActive(curequip.transform.Find("equipico").gameObject, false);
        curequip = items[point-1];
        NGUITools.SetActive(curequip.transform.Find("equipico").gameObject, true);
        player.equipreplace(point-1, cursorttype);
        // Flags a deferred re-sort of this kind for its next sortBy instead of re-sorting now.
        if (cursorttype == "chaoren")
        {
            chaorenupdate = true;
        }
        else if (cursorttype == "weapon")
        {
            weaponupdate = true;
        }
        else if (cursorttype == "car")
        {
            carupdate = true;
        }
    }
    /// <summary>
    /// Only writes a log line; it changes no state.
    /// </summary>
    public void unload()
    {
        Debug.Log("unload");
    }
    //玩家选择急速升级,point为从1开始计算
    public void UpMax(int point)
    {
        // Player performs the level change; the lines below only read the new level back into the
        // slot.
        player.EquipUpMax(point - 1, cursorttype);
        // Switching the effect off then on re-activates it, so it starts again even while still
        // active.
        LevelUpEffect.SetActive(false);
        LevelUpEffect.SetActive(true);
        if (cursorttype == "chaoren")
        {
            // Chaoren slots have no stat label, so only their level pips are refreshed.
            LvShow(items[point-1].transform.Find("LV"),player.Playeritems_chaoren[point-1].level);
        }
        else if (cursorttype == "weapon")
        {
            LvShow(items[point-1].transform.Find("LV"),player.Playeritems_weapon[point-1].level);
            items[point-1].transform.Find("HP/Label").GetComponent<UILabel>().text = (player.weapondatas[player.Playeritems_weapon[point-1].id - 20].Hurt_Base + player.Playeritems_weapon[point-1].level * player.weapondatas[player.Playeritems_weapon[point-1].id - 20].HurtAdd).ToString();
        }
        else if (cursorttype == "car")
        {
            LvShow(items[point-1].transform.Find("LV"),player.Playeritems_car[point-1].level);
            items[point-1].transform.Find("HP/Label").GetComponent<UILabel>().text = (player.carDatas[player.Playeritems_car[point-1].id - 10].HP_Base + player.Playeritems_car[point-1].level * player.carDatas[player.Playeritems_car[point-1].id - 10].HPAdd).ToString();
        }
        // Counters and the menu refresh run for every kind once the fast upgrade is applied.
        player.equipintensifycountAdd();
        player.equipcount_20Add();
        menu.GetComponent<MainUI_MenuBtnClick>().Init();
    }
    //玩家选择解锁,point为从1开始计算
    public void unlock(int point)
    {   
        //读取金钱类型和需要的数量
        int moneykind = player.GetEquipUnlockMoneyKind(point - 1, cursorttype);
        int moneyneed = player.GetEquipUnlockMonyNeed(point - 1, cursorttype);
        //进行金条或钻石的判断
        bool flag = false;
        // Kind 1 pays with gold through goldUpdate, and kind 2 with diamonds through
        // zuanshiupdate. Any other kind leaves flag false, and the else branch below then opens no
        // shop either, so the call does nothing.
        if (moneykind == 1)
        {
            flag = mainbiaoti.goldUpdate(moneyneed, false);
        }
        if (moneykind == 2)
        {
            flag = mainbiaoti.zuanshiupdate(moneyneed, false);
        }
        //解锁   
        if (flag)
        {
			Player.GetInstance().AudioPlay("zhuangbeijiesuo");
			LevelUpEffect.SetActive(false);
            LevelUpEffect.SetActive(true);
            // Player unlocks the item before the slot and buttons are refreshed, so menubuttoninit
            // below sees it as unlocked.
            player.equipunlock(point - 1, cursorttype);
            NGUITools.SetActive(items[point-1].transform.Find("lockico").gameObject, false);
            // Rebuilds the action buttons for this slot; the trailing false stops menubuttoninit
            // from switching the displayed model.
            GetComponent<MainUI_CanKuBtnClick>().menubuttoninit(point, cursorttype, false);
            if (cursorttype == "chaoren")
            {
                chaorenupdate = true;
                LvShow(items[point-1].transform.Find("LV"),player.Playeritems_chaoren[point-1].level);
            }
            else if (cursorttype == "weapon")
            {
                weaponupdate = true;
                LvShow(items[point-1].transform.Find("LV"), player.Playeritems_weapon[point-1].level);
            }
            else if (cursorttype == "car")
            {
                carupdate = true;
                LvShow(items[point-1].transform.Find("LV"), player.Playeritems_car[point-1].level);
            }      
        }
        else
        {
            //钻石的强制购买弹出框
            if (moneykind == 2)
            {
                // A failed payment opens the shop on the tab for the currency that was short.
                LiBaoCenter.Getinstance.ShowShoppanel(shopTabType.diamond);
            }
            else if (moneykind == 1)
            {
                LiBaoCenter.Getinstance.ShowShoppanel(shopTabType.gold);
            }
            
        }
    }
    //玩家选择升级方法，point为从1开始计算
    public void up(int point)
    {
        //读取需要的资金数量
        int countneed = player.GetEquipUPMonyNeed(point - 1, cursorttype);
        //进行资金判断，这里是金条不足强制购买
        if (mainbiaoti.goldUpdate(countneed, false))
        {
            //升级
			Player.GetInstance().AudioPlay("zhuangbeiqianghua");
			LevelUpEffect.SetActive(false);
            LevelUpEffect.SetActive(true);
            // Raises the level by one; the branches below read the result back.
            player.EquipUP(point - 1, cursorttype, 1);
            if (cursorttype == "chaoren")
            {
                LvShow(items[point - 1].transform.Find("LV"), player.Playeritems_chaoren[point - 1].level);
                // Checked after the raise, so the upgrade that lifts a level from 9 to 10 calls
                // equipcount_20Add.
                if (player.Playeritems_chaoren[point - 1].level >= 10)
                {
                    player.equipcount_20Add();
                }
            }
            else if (cursorttype == "weapon")
            {
                LvShow(items[point - 1].transform.Find("LV"), player.Playeritems_weapon[point - 1].level);
                if (player.Playeritems_weapon[point - 1].level >= 10)
                {
                    player.equipcount_20Add();
                }
                items[point - 1].transform.Find("HP/Label").GetComponent<UILabel>().text = (player.weapondatas[player.Playeritems_weapon[point - 1].id - 20].Hurt_Base + player.Playeritems_weapon[point - 1].level * player.weapondatas[player.Playeritems_weapon[point - 1].id - 20].HurtAdd).ToString();
            }
            else if (cursorttype == "car")
            {
                LvShow(items[point - 1].transform.Find("LV"), player.Playeritems_car[point - 1].level);
                if (player.Playeritems_car[point - 1].level >= 10)
                {
                    player.equipcount_20Add();
                }
                items[point - 1].transform.Find("HP/Label").GetComponent<UILabel>().text = (player.carDatas[player.Playeritems_car[point - 1].id - 10].HP_Base + player.Playeritems_car[point - 1].level * player.carDatas[player.Playeritems_car[point - 1].id - 10].HPAdd).ToString();
            }
            player.equipintensifycountAdd();
            menu.GetComponent<MainUI_MenuBtnClick>().Init();
        }
        else
        {
            // Upgrades are paid only in gold, so a failed payment always opens the gold tab.
            LiBaoCenter.Getinstance.ShowShoppanel(shopTabType.gold);
        }       
    }

    //物品展示函数
    void infoinit(int point)
    {
        // Converts the 0-based slot index to the 1-based number menubuttoninit expects. With no
        // extra argument, the model is switched too.
        GetComponent<MainUI_CanKuBtnClick>().menubuttoninit(point + 1, cursorttype);
    }

    /// <summary>
    /// Shows the LV object and turns on its first level children whose names start with "LV",
    /// counting in child order. E.g. level 3 with ten such children shows three and hides seven.
    /// Other children are skipped and not counted.
    /// </summary>
    void LvShow(Transform t, int level)
    {
        int i = 1;
        t.gameObject.SetActive(true);
        foreach (Transform o in t)
        {
            if (o.name.StartsWith("LV"))
            {
                if (i <= level)
                {
                    o.gameObject.SetActive(true);
                }
                else
                {
                    o.gameObject.SetActive(false);
                }
                i++;
            }

        }
    }
    /// <summary>
    /// Runs over every slot in items, not just those the current kind fills.
    /// </summary>
    void EquipIcoHide(){
        for (int i = 0; i < items.Count; i++)
        {
            NGUITools.SetActive(items[i].transform.Find("equipico").gameObject, false);
        }
    }
    /// <summary>
    /// Lets other code set or clear the deferred-sort flag for a kind; the three setters below do
    /// the same for the other kinds.
    /// </summary>
    public void CarSortInit(bool flag)
    {
        carupdate = flag;
    }
    public void ChaorenSortInit(bool flag)
    {
        chaorenupdate = flag;
    }
    public void WeaponSortInit(bool flag)
    {
        weaponupdate = flag;
    }
}
