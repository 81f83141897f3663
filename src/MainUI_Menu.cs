/*
 * Fills the main menu's car, weapon and chaoren slots from the Player singleton: a name sprite, a
 * stat label, a row of level pips and, for equipped items, a model shown through
 * MainUI_SwitchPanel. ShowAll rebuilds all three slots from the equipped ids. CarShow, WeaponShow
 * and ChaorRenShpw preview any id and also set a lock overlay. The equipped-item refreshes use the
 * player cached in Start, so they must run after Start. Car ids are offset by 10 and weapon ids by
 * 20 in their data tables, while chaoren ids index their table directly.
 */
using UnityEngine;

public class MainUI_Menu : MonoBehaviour
{
    [SerializeField]
    private GameObject Btn_chaoren;
    [SerializeField]
    private GameObject Btn_weapon;
    [SerializeField]
    private GameObject Btn_car;
    [SerializeField]
    private MainUI_SwitchPanel switchpanel;

    /// <summary>
    /// Holds the car model this component activated last, so the next CarInit can deactivate it
    /// before showing another one. weapontemp does the same for weapons.
    /// </summary>
    GameObject cartemp;
    GameObject weapontemp;

    Player player;

    // Use this for initialization
    void Start () {
        player = Player.GetInstance();
    }

    void init()
    {
        CarInit();
        WeaponInit();
        ChaoRenInit();
    }

    public void CarInit()
    {
        if (player.carid > 0)
        {
            // An id of 0 or less means nothing is equipped. The level comes from the owned-items
            // slot that GetPointByIDInPlayeritems finds. carDatas is indexed by id minus 10, so
            // car id 12 reads carDatas[2].
            int carcurlv = player.Playeritems_car[player.GetPointByIDInPlayeritems(player.carid, "car")].level;
            Btn_car.transform.Find("name").GetComponent<UISprite>().spriteName = player.carDatas[player.carid - 10].iconame;
            // HP grows linearly with level: with HP_Base 100, HPAdd 20 and level 3, the label
            // reads 160.
            Btn_car.transform.Find("HP/Label").GetComponent<UILabel>().text = (player.carDatas[player.carid - 10].HP_Base + player.carDatas[player.carid - 10].HPAdd * carcurlv).ToString();
            LvShow(Btn_car.transform.Find("LV").transform, carcurlv);

            // Deactivating the previous model first means only one car model from this component
            // is active when the equipped car changes.
            if (cartemp != null)
            {
                cartemp.SetActive(false);
            }
            cartemp = switchpanel.GetModel("" + player.carid);
            cartemp.SetActive(true);
        }
        else
        {
            Debug.Log("为空");
        }

    }

    public void WeaponInit()
    {
        if (player.weaponid > 0)
        {
            // Weapons work like cars, but weapondatas is offset by 20 and the label shows
            // Hurt_Base plus HurtAdd times level.
            int weaponlv = player.Playeritems_weapon[player.GetPointByIDInPlayeritems(player.weaponid, "weapon")].level;
            Btn_weapon.transform.Find("name").GetComponent<UISprite>().spriteName = player.weapondatas[player.weaponid - 20].iconame;
            Btn_weapon.transform.Find("hurt/Label").GetComponent<UILabel>().text = (player.weapondatas[player.weaponid - 20].Hurt_Base + player.weapondatas[player.weaponid - 20].HurtAdd * weaponlv).ToString();
            LvShow(Btn_weapon.transform.Find("LV").transform, weaponlv);

            if (weapontemp != null)
            {
                weapontemp.SetActive(false);
            }
            weapontemp = switchpanel.GetModel(player.weaponid + "");
            weapontemp.SetActive(true);
        }
        else
        {
            Debug.Log("为空");
        }
    }

    public void ChaoRenInit()
    {
        if (player.chaorenid > 0)
        {
            int chaorencurlv = player.Playeritems_chaoren[player.GetPointByIDInPlayeritems(player.chaorenid, "chaoren")].level;
            // chaorendatas is indexed by the id itself. The model goes through ShowModel with the
            // "Menu" tag instead of being tracked in a field.
            Btn_chaoren.transform.Find("name").GetComponent<UISprite>().spriteName = player.chaorendatas[player.chaorenid].iconame;
            Btn_chaoren.transform.Find("skill/Sprite").GetComponent<UISprite>().spriteName = player.chaorendatas[player.chaorenid].skilliconame;
            LvShow(Btn_chaoren.transform.Find("LV").transform, chaorencurlv);

            switchpanel.ShowModel(player.chaorenid, "Menu");
        }
        else
        {
            Debug.Log("为空");
        }
    }

    /// <summary>
    /// Turns on the first level direct children of t whose names start with "LV" and turns off the
    /// rest, in hierarchy order. Children without that prefix are skipped and do not advance the
    /// count. With level 2 and five pips, pips one and two show and three to five hide. Level 0
    /// hides them all.
    /// </summary>
    private void LvShow(Transform t, int level)
    {
        int counter = 1;
        foreach (Transform tt in t)
        {
            if (tt.name.StartsWith("LV"))
            {
                if (counter <= level)
                {
                    tt.gameObject.SetActive(true);
                }
                else
                {
                    tt.gameObject.SetActive(false);
                }

                ++counter;
            }

        }
    }

    public void hide()
    {
        // hide may run before Start, so the singleton is fetched here if the cached reference is
        // still null.
        if (player == null)
        {
            player = Player.GetInstance();
        }
        switchpanel.HideModel(player.carid, "Menu");
        switchpanel.HideModel(player.chaorenid, "Menu");
        switchpanel.HideModel(player.weaponid, "Menu");
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowAll()
    {
        init();

    }


    /// <summary>
    /// 显示请求唤醒的东西
    /// </summary>
    /// <param name="id"></param>
    public void CarShow(int id)
    {
        if (player == null)
        {
            player = Player.GetInstance();
        }
        // Previews any car id without touching its model. The id needs an entry in the owned car
        // list and in carDatas at id minus 10.
        int carcurlv = player.Playeritems_car[player.GetPointByIDInPlayeritems(id, "car")].level;
        Btn_car.transform.Find("name").GetComponent<UISprite>().spriteName = player.carDatas[id - 10].iconame;
        Btn_car.transform.Find("HP/Label").GetComponent<UILabel>().text = (player.carDatas[id - 10].HP_Base + player.carDatas[id - 10].HPAdd * carcurlv).ToString();
        // A locked item shows Lock and hides the level row, and an unlocked item does the
        // opposite. The pips are set below in either case.
        if (player.Playeritems_car[player.GetPointByIDInPlayeritems(id, "car")].unlock)
        {
            NGUITools.SetActive(Btn_car.transform.Find("Lock").gameObject, false);
            NGUITools.SetActive(Btn_car.transform.Find("LV").gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Btn_car.transform.Find("Lock").gameObject, true);
            NGUITools.SetActive(Btn_car.transform.Find("LV").gameObject, false);
        }
        LvShow(Btn_car.transform.Find("LV").transform, carcurlv);

    }
    /// <summary>
    /// 显示请求唤醒的东西
    /// </summary>
    /// <param name="id"></param>
    public void ChaorRenShpw(int id)
    {
        if (player == null)
        {
            player = Player.GetInstance();
        }
        // Same preview as CarShow, but the id indexes chaorendatas directly and a skill icon
        // replaces the stat label.
        int chaorencurlv = player.Playeritems_chaoren[player.GetPointByIDInPlayeritems(id, "chaoren")].level;
        Btn_chaoren.transform.Find("name").GetComponent<UISprite>().spriteName = player.chaorendatas[id].iconame;
        Btn_chaoren.transform.Find("skill/Sprite").GetComponent<UISprite>().spriteName = player.chaorendatas[id].skilliconame;
        if(player.Playeritems_chaoren[player.GetPointByIDInPlayeritems(id, "chaoren")].unlock)
        {
            NGUITools.SetActive(Btn_chaoren.transform.Find("Lock").gameObject, false);
            NGUITools.SetActive(Btn_chaoren.transform.Find("LV").gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Btn_chaoren.transform.Find("Lock").gameObject, true);
            NGUITools.SetActive(Btn_chaoren.transform.Find("LV").gameObject, false);
        }
        LvShow(Btn_chaoren.transform.Find("LV").transform, chaorencurlv);
    }
    /// <summary>
    /// 显示请求唤醒的东西
    /// </summary>
    /// <param name="id"></param>
    public void WeaponShow(int id)
    {
        if (player == null)
        {
            player = Player.GetInstance();
        }
        // Weapon preview: the data index is id minus 20, the label shows damage at the current
        // level, and the lock follows the unlock flag.
        int weaponlv = player.Playeritems_weapon[player.GetPointByIDInPlayeritems(id, "weapon")].level;
        Btn_weapon.transform.Find("name").GetComponent<UISprite>().spriteName = player.weapondatas[id - 20].iconame;
        Btn_weapon.transform.Find("hurt/Label").GetComponent<UILabel>().text = (player.weapondatas[id - 20].Hurt_Base + player.weapondatas[id - 20].HurtAdd * weaponlv).ToString();
        if (player.Playeritems_weapon[player.GetPointByIDInPlayeritems(id, "weapon")].unlock)
        {
            NGUITools.SetActive(Btn_weapon.transform.Find("Lock").gameObject, false);
            NGUITools.SetActive(Btn_weapon.transform.Find("LV").gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Btn_weapon.transform.Find("Lock").gameObject, true);
            NGUITools.SetActive(Btn_weapon.transform.Find("LV").gameObject, false);
        }
        LvShow(Btn_weapon.transform.Find("LV").transform, weaponlv);
    }

}
