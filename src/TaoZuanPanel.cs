/*
 * Runs a panel that browses six matching equipment sets, each made of a character, a car and a
 * weapon. Index curindex maps to character id curindex−1, car id curindex+9 and weapon id
 * curindex+19, and preview objects in menus are named by those ids. Index 1 shows what the player
 * has equipped. Other indexes show a set and, through LockStateJuge, choose between the buy button
 * and the start button. OnEnable resets to index 1. The arrows step through the indexes, skipping
 * the equipped set's index when a full set is worn. Unlocking equips all three pieces.
 */
using UnityEngine;

public class TaoZuanPanel : MonoBehaviour {
    public MainUI_Menu menupanel;
    public UISprite ico;
    public GameObject unLockBtn;
    public GameObject StartGameBtn;
    int MaxIndex;
    Player player;
    public GameObject[] menus;
    /// <summary>
    /// Ranges from 1 to MaxIndex. For example, 3 gives character 2, car 12 and weapon 22.
    /// </summary>
    int curindex=1;
    GameObject Curplayer;
    public GameObject Btn_for;
    public GameObject Btn_Next;
    /// <summary>
    /// True when the equipped character, car and weapon share the same last digit, meaning a full
    /// set is worn.
    /// </summary>
    private bool IsHaveTaozhuan;
    public GameObject Camera;
    public GameObject JieSuoSucesseffect;
    public GameObject Btn_Buy;//解锁按钮
    private bool CanUnLock;
    void OnEnable()
    {
        curindex = 1;
        player = Player.GetInstance();
        // Hides every preview before init and Show activate the new ones, so only one set stays
        // visible.
        Hide();
        init();
        // Assigned after init. Neither init nor Show reads it, so the order does not matter here.
        MaxIndex = 6;
        Camera.SetActive(true);
    }

    void OnDisable()
    {
        if (Camera != null)
        {
            Camera.SetActive(false);
        }
    }
    public void UnlockClick()
    {
        if (CanUnLock)
        {
            switch (curindex)
            {
                case 2: break;
                // Indexes 3 to 6 open gift packs 4 to 7, one above the index. Index 2 and index 1
                // open nothing.
                case 3: LiBaoCenter.Getinstance.ShowLiBao(4); break;
                case 4: LiBaoCenter.Getinstance.ShowLiBao(5); break;
                case 5: LiBaoCenter.Getinstance.ShowLiBao(6); break;
                case 6: LiBaoCenter.Getinstance.ShowLiBao(7); break;
            }
        }
       
    }
    public void SelectEquipUnlock()
    {
        Player.GetInstance().AudioPlay("zhuangbeiqianghua");

        // Unlocks only those of the three pieces that are still locked, then equips all three
        // regardless.
        if (!player.EquipLockState(curindex - 1))
        {
            player.equipunlock(curindex - 1);
        }
        if (!player.EquipLockState(curindex + 9))
        {
            player.equipunlock(curindex + 9);
        }
        if (!player.EquipLockState(curindex + 19))
        {
            player.equipunlock(curindex + 19);
        }
        NGUITools.SetActive(Btn_Buy,false);
        NGUITools.SetActive(StartGameBtn, true);
        this.CanUnLock = false;
        player.equipreplace(curindex + 9);
        player.equipreplace(curindex + 19);
        player.equipreplace(curindex - 1);
        menupanel.CarShow(curindex + 9);
        menupanel.WeaponShow(curindex + 19);
        menupanel.ChaorRenShpw(curindex - 1);
        // Turning the effect off and on again restarts it even if it is already showing.
        this.JieSuoSucesseffect.SetActive(false);
        this.JieSuoSucesseffect.SetActive(true);
        // Re-sorts the three equipment lists after the unlock changes.
        player.weaponsort();
        player.carsort();
        player.chaorensort();
    }
    /// <summary>
    /// Equips the current set without checking or changing lock state.
    /// </summary>
    public void SelectEquip()
    {
            player.equipreplace(curindex + 9);
            player.equipreplace(curindex + 19);
            player.equipreplace(curindex - 1);
    }


    public void ForwardClick()
    {
        curindex--;
        // Skips the equipped set, which index 1 already shows. With chaorenid 2 and a full set
        // worn, stepping back from 4 lands on 3, and 3−1 equals 2, so it moves on to 2.
        if (player.chaorenid == curindex - 1 && IsHaveTaozhuan)
        {
            curindex--;
        }
        // Wraps around: going below 1 jumps to 6, and going past 6 returns to 1.
        if (curindex < 1) curindex = MaxIndex;
        Hide();
        Show();
    }
    public void NextClick()
    {
        curindex++;
        if (player.chaorenid == curindex - 1 && IsHaveTaozhuan) {
            curindex++;
        }
        if (curindex > MaxIndex) curindex = 1;
        Hide();
        Show();
    }

    private void init()
    {
        // For example, chaorenid 3 with carid 13 and weaponid 23 counts as a set. The button
        // states chosen here are overwritten by Show at index 1.
        if (player.chaorenid == player.carid%10 && player.chaorenid == player.weaponid%10)
        {
            IsHaveTaozhuan = true;
            if (curindex - 1 == player.chaorenid)
            {
                this.CanUnLock = false;
                NGUITools.SetActive(Btn_Buy, false);
                NGUITools.SetActive(StartGameBtn, true);
            }
            else
            {
                this.CanUnLock = true;
                NGUITools.SetActive(Btn_Buy, true);
                NGUITools.SetActive(StartGameBtn, false);
                 
            }
        }
        else
        {
            IsHaveTaozhuan = false;
        }
        Show();
    }
    private void Show()
    {
        // Indexes above 1 preview a set from the catalogue. Index 1 previews the player's current
        // equipment.
        if (curindex > 1)
        {
            for (int i = 0; i < menus.Length; i++)
            {
                if (menus[i].name == (curindex - 1) + "")
                {
                    menus[i].SetActive(true);
                    Curplayer = menus[i];
                    // The character starts at zero scale and pops to full size later through
                    // ScaleRecove. Indexes 2 and 3 wait 0.4 s and the others 0.1 s.
                    Curplayer.transform.localScale = Vector3.zero;
                    if (curindex == 3 || curindex == 2)
                    {
                        Invoke("ScaleRecove", 0.4f);
                    }
                    else
                    {
                        Invoke("ScaleRecove", 0.1f);
                    }
                }
                else if (menus[i].name == (curindex + 9) + "")
                {
                    menus[i].SetActive(true);
                }
                else if (menus[i].name == (curindex + 19) + "")
                {
                    menus[i].SetActive(true);
                }
            }
            NGUITools.SetActive(ico.gameObject, true);
            // The set icon's sprite is named by the character id.
            ico.GetComponent<UIButton>().normalSprite = (curindex-1) + "";
            this.CanUnLock = true;
            NGUITools.SetActive(Btn_Buy, true);
            NGUITools.SetActive(StartGameBtn, false);
            Audioplay(curindex - 1);
            menupanel.CarShow(curindex + 9);
            menupanel.WeaponShow(curindex + 19);
            menupanel.ChaorRenShpw(curindex-1);
            // Runs last and overrides the buy and start button states just set: the start button
            // shows only when all three pieces are unlocked.
            LockStateJuge();
        }
        else
        {
            // The icon is hidden unless the equipped pieces form a set. That check follows below
            // and also refreshes IsHaveTaozhuan.
            NGUITools.SetActive(ico.gameObject, false);
            //在这里默认显示现在所选择的角色
            for (int i = 0; i < menus.Length; i++)
            {
                if (menus[i].name == player.chaorenid + "")
                {
                    menus[i].SetActive(true);
                    Curplayer = menus[i];
                    Curplayer.transform.localScale = Vector3.zero;
                    if (menus[i].name == "2" || menus[i].name == "1")
                    {
                        Invoke("ScaleRecove", 0.4f);
                    }
                    else
                    {
                        Invoke("ScaleRecove", 0.4f);
                    }
                }
                else if (menus[i].name == player.carid + "")
                {
                    menus[i].SetActive(true);
                }
                else if (menus[i].name == player.weaponid + "")
                {
                    menus[i].SetActive(true);
                }
            }
            this.CanUnLock = true;
            NGUITools.SetActive(Btn_Buy, false);
            NGUITools.SetActive(StartGameBtn, true);
            // Only character ids 1 to 5 have an entry voice line. Id 0 plays nothing.
            Audioplay(player.chaorenid);
            menupanel.CarShow(player.carid);
            menupanel.WeaponShow(player.weaponid);
            menupanel.ChaorRenShpw(player.chaorenid);
            if (player.chaorenid == player.carid % 10 && player.chaorenid == player.weaponid % 10)
            {
                NGUITools.SetActive(ico.gameObject, true);
                ico.GetComponent<UIButton>().normalSprite = player.chaorenid + "";
                IsHaveTaozhuan = true;
            }
            else
            {
                IsHaveTaozhuan = false;
            }
        }
    }
    public void Hide()
    {
        for (int i = 0; i < menus.Length; i++)
        {
            menus[i].SetActive(false);
        }
    }
    void ScaleRecove()
    {
        Curplayer.transform.localScale = Vector3.one;
    }

    private void LockStateJuge()
    {
        // All three pieces must be unlocked for the set to count as owned. One locked piece keeps
        // the buy button showing.
        if (player.EquipLockState(curindex - 1) && player.EquipLockState(curindex + 9) && player.EquipLockState(curindex + 19))
        {
            this.CanUnLock = false;
            NGUITools.SetActive(Btn_Buy, false);
            NGUITools.SetActive(StartGameBtn, true);
        }
        else
        {
            this.CanUnLock = true;
            NGUITools.SetActive(Btn_Buy, true);
            NGUITools.SetActive(StartGameBtn, false);
        }
    }
    private void Audioplay(int id)
    {
        switch (id)
        {
            case 1: Player.GetInstance().AudioPlay("jiekechuchang"); break;
            case 2: Player.GetInstance().AudioPlay("aisichuchang"); break;
            case 3: Player.GetInstance().AudioPlay("saiwenchuchang"); break;
            case 4: Player.GetInstance().AudioPlay("tailuochuchang"); break;
            case 5: Player.GetInstance().AudioPlay("zufeichuchang"); break;
        }
    }

}
