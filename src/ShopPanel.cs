/*
 * Runs a shop panel with three tabs: item1 (diamonds), item2 (canbaoge) and item3 (limited-time
 * packs). The Show overloads activate the object, play TS forward and select a tab, while Close
 * plays TS backward and deactivates in hidepanel once it finishes. A tab click marks its button by
 * swapping the last character of normalSprite between "1" and "2". Buy buttons pass a pack number
 * to LiBaoCenter.ShowLiBao.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour {
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;

    public TweenScale TS;
    public UIButton zuanshi;
    public UIButton xianshibuy;
    public UIButton canbaoge;

    /// <summary>
    /// Tab button currently marked active; it is null until the first tab click.
    /// </summary>
    private UIButton curtabbtn;
    private Player player;

	/// <summary>
	/// tweenfillamount
	/// </summary>
	private TweenFillAmount _TF;




    public void Show()
    {
        if(player == null)
        {
            player = Player.GetInstance();
        }


		NGUITools.SetActive (gameObject, true);


		// Clearing onFinished drops the hidepanel callback Close may have set, which would
		// otherwise deactivate the panel when the opening tween ends.
		TS.onFinished.Clear ();
		TS.Play (true);





		ItemHide ();
		NGUITools.SetActive (item1, true);

        // The parameterless overload always opens the diamond tab.
        ZuanShiClick();
    }
    
    public void Show(int type)
    {
        if(player == null)
        {
            player = Player.GetInstance();
        }
		

		NGUITools.SetActive (gameObject, true);


			TS.onFinished.Clear ();
			TS.Play (true);
	
		ItemHide ();
		NGUITools.SetActive (item1, true);
        // A type matching no case leaves item1 visible and the tab marking unchanged.
        switch(type)
        {
            case shopTabType.diamond:
			ZuanShiClick ();
				break;
            case shopTabType.gold:
			CanbaogeClick ();
				break;
				case 3:
			xianshiBuyClick ();
				break;
        }

    }

	public void Show(int type, TweenFillAmount TF)
    {
        if(player == null)
        {
            player = Player.GetInstance();
        }

		
		_TF = TF;

		NGUITools.SetActive (gameObject, true);


		TS.onFinished.Clear ();
		TS.Play (true);
		
		ItemHide ();
		NGUITools.SetActive (item1, true);
        switch(type)
        {
            case shopTabType.diamond:
			ZuanShiClick ();
				break;
            case shopTabType.gold:
			CanbaogeClick ();
				break;
            case 3:
			xianshiBuyClick ();
				break;
        }
		
    }

    public void ZuanShiClick()
    {
        if(curtabbtn!= null)
        {
            // The old tab's sprite name loses its last character and gains "1", so "abc2" becomes
            // "abc1"; the name must be non-empty.
            curtabbtn.normalSprite = curtabbtn.normalSprite.Remove(curtabbtn.normalSprite.Length - 1 , 1) + "1";
        }
        curtabbtn = zuanshi;
        curtabbtn.normalSprite = curtabbtn.normalSprite.Remove(curtabbtn.normalSprite.Length - 1, 1) + "2";

        ItemHide();
        NGUITools.SetActive(item1 , true);
		Player.GetInstance ().AudioPlay ("dianjianniu");
        
    }

    public void CanbaogeClick()
    {
        if (curtabbtn != null)
        {
            curtabbtn.normalSprite = curtabbtn.normalSprite.Remove(curtabbtn.normalSprite.Length - 1, 1) + "1";
        }
        curtabbtn = canbaoge;
        curtabbtn.normalSprite = curtabbtn.normalSprite.Remove(curtabbtn.normalSprite.Length - 1, 1) + "2";

        ItemHide();
        NGUITools.SetActive(item2, true);
		Player.GetInstance ().AudioPlay ("dianjianniu");
    }
 
    public void xianshiBuyClick()
    {
        if (curtabbtn != null)
        {
            curtabbtn.normalSprite = curtabbtn.normalSprite.Remove(curtabbtn.normalSprite.Length - 1, 1) + "1";
        }
        curtabbtn = xianshibuy;
        curtabbtn.normalSprite = curtabbtn.normalSprite.Remove(curtabbtn.normalSprite.Length - 1, 1) + "2";

        ItemHide();
        NGUITools.SetActive(item3, true);
        // For each bought pack, buyedLabel is shown and Btn_buy hidden; unbought packs show the
        // reverse.
        if (player.libao1Buy)
        {
            NGUITools.SetActive(item3.transform.Find("libao4/buyedLabel").gameObject, true);
            NGUITools.SetActive(item3.transform.Find("libao4/Btn_buy").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(item3.transform.Find("libao4/buyedLabel").gameObject, false);
            NGUITools.SetActive(item3.transform.Find("libao4/Btn_buy").gameObject, true);
        }
        if (player.libao2buy)
        {
            NGUITools.SetActive(item3.transform.Find("libao5/buyedLabel").gameObject, true);
            NGUITools.SetActive(item3.transform.Find("libao5/Btn_buy").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(item3.transform.Find("libao5/buyedLabel").gameObject, false);
            NGUITools.SetActive(item3.transform.Find("libao5/Btn_buy").gameObject, true);
        }
        if (player.libao3buy)
        {
            NGUITools.SetActive(item3.transform.Find("libao6/buyedLabel").gameObject, true);
            NGUITools.SetActive(item3.transform.Find("libao6/Btn_buy").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(item3.transform.Find("libao6/buyedLabel").gameObject, false);
            NGUITools.SetActive(item3.transform.Find("libao6/Btn_buy").gameObject, true);
        }
		Player.GetInstance ().AudioPlay ("dianjianniu");
    }

    void ItemHide()
    {
        NGUITools.SetActive(item1, false);
        NGUITools.SetActive(item2, false);
        NGUITools.SetActive(item3, false);
    }

    public void Close()
    {
		// Deactivation waits until the closing tween finishes.
		TS.SetOnFinished(new EventDelegate.Callback(hidepanel));
		TS.Play(false);
		Player.GetInstance ().AudioPlay ("dianjianniu");

    }

	void hidepanel()
	{
		NGUITools.SetActive(gameObject, false);

		if(_TF != null)
		{
			_TF.ignoreTimeScale =true;
		}
	}



	//钻石购买1
	public void Zuanshi1Buy()
	{
		Debug.Log ("Zuanshi1Buy");
		// Pack numbers passed here: 8–10 for diamonds, 12–14 for canbaoge, and 1–3 for
		// limited-time packs.
		LiBaoCenter.Getinstance.ShowLiBao (8);
		Player.GetInstance ().AudioPlay ("dianjianniu");
	}

	//钻石购买2
	public void Zuanshi2buy()
	{
		Debug.Log ("Zuanshi2buy");
		LiBaoCenter.Getinstance.ShowLiBao (9);
		Player.GetInstance ().AudioPlay ("dianjianniu");
	}
	//钻石购买3
	public void Zuanshi3Buy()
	{
		Debug.Log ("Zuanshi3Buy");
		LiBaoCenter.Getinstance.ShowLiBao (10);
		Player.GetInstance ().AudioPlay ("dianjianniu");
	}
	//参保购买1
	public void Canbaoge1Buy()
	{
		Debug.Log ("Canbaoge1Buy");
		LiBaoCenter.Getinstance.ShowLiBao (12);
		Player.GetInstance ().AudioPlay ("dianjianniu");
	}
	//参保购买2
	public void Canbaoge2Buy()
	{
		Debug.Log("Canbaoge2Buy");
		LiBaoCenter.Getinstance.ShowLiBao(13);
		Player.GetInstance ().AudioPlay ("dianjianniu");
	}
	//餐保购买3
	public void Canboage3Buy()
	{
		Debug.Log("Canboage3Buy");
		LiBaoCenter.Getinstance.ShowLiBao(14);
		Player.GetInstance ().AudioPlay ("dianjianniu");
	}
	//限时购买1
	public void Xianshi1Buy()
	{
		Debug.Log("Xianshi1Buy");
        // An already bought limited pack is skipped entirely, sound included; player is set only
        // by Show, so the panel must have been shown first.
        if (!player.libao1Buy)
        {
		LiBaoCenter.Getinstance.ShowLiBao(1);
		Player.GetInstance ().AudioPlay ("dianjianniu");
        }
	}
	//限时购买2
	public void Xianshi2Buy()
	{
		Debug.Log("Xianshi2Buy");
        if (!player.libao2buy)
        {
		LiBaoCenter.Getinstance.ShowLiBao(2);
		Player.GetInstance ().AudioPlay ("dianjianniu");
        }
	}
	//限时购买3
	public void Xianshi3Buy()
	{
		Debug.Log("Xianshi3Buy");
        if (!player.libao3buy)
        {
		LiBaoCenter.Getinstance.ShowLiBao(3);
		Player.GetInstance ().AudioPlay ("dianjianniu");
        }
	}
}
