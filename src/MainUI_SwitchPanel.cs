using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches the main menu between the menu and the warehouse. The models stand on this object in
/// two places, "Menu" and "Canku", each holding one model per id, named by the id; TP moves
/// the view from the menu's place to the warehouse's. The switch is done when TP ends.
/// </summary>
public class MainUI_SwitchPanel : MonoBehaviour {
	public delegate void SwitchFinish();
	public delegate void SortInit(bool flag);
	/// <summary>
	/// Run once when the switch to the warehouse is done, then cleared, since callers add to it.
	/// </summary>
	public SwitchFinish del;
	/// <summary>
	/// The opened tab's SortInit, run before del.
	/// </summary>
	public SortInit del1;

	[SerializeField]
	private GameObject MenuPanel;
	[SerializeField]
	private GameObject CanKuPanel;
	[SerializeField]
	private TweenPosition TP;

	//每个位置当前用ShowModel显示的模型
	private Dictionary<string, GameObject> curmodels = new Dictionary<string, GameObject>();

	// The scene opens on the menu, so it is shown as a switch to the menu does it.
	void Start () {
		StartSwitch("MenuPanel");
	}

	public void StartSwitch(string panelname)
	{
		if (panelname == "CanKuPanel")
		{
			MenuPanel.GetComponent<MainUI_Menu>().hide();
			NGUITools.SetActive(CanKuPanel, true);
			TP.SetOnFinished(CanKuSwitchFinish);
			TP.Play(true);
		}
		else if (panelname == "MenuPanel")
		{
			GameObject cur;
			if (curmodels.TryGetValue("Canku", out cur))
			{
				HideModel(int.Parse(cur.name), "Canku");
			}
			NGUITools.SetActive(MenuPanel, true);
			// ShowAll needs MainUI_Menu.Start to have run; the tween ends in an Update, after it.
			TP.SetOnFinished(MenuPanel.GetComponent<MainUI_Menu>().ShowAll);
			TP.Play(false);
		}
	}

	void CanKuSwitchFinish()
	{
		// The warehouse sorted every list as it opened, so the opened tab needs no re-sort.
		if (del1 != null)
		{
			del1(false);
		}
		if (del != null)
		{
			SwitchFinish finish = del;
			del = null;
			finish();
		}
	}

	/// <summary>
	/// The menu's model for this id.
	/// </summary>
	public GameObject GetModel(string id)
	{
		return transform.Find("Menu/" + id).gameObject;
	}

	/// <summary>
	/// Shows the model in that place ("Menu" or "Canku"), hiding the one shown there before.
	/// </summary>
	public void ShowModel(int id, string where)
	{
		GameObject cur;
		if (curmodels.TryGetValue(where, out cur))
		{
			cur.GetComponent<MainUI_AnimatorControl>().Hide();
		}
		curmodels[where] = transform.Find(where + "/" + id).gameObject;
		curmodels[where].GetComponent<MainUI_AnimatorControl>().Show();
	}

	public void HideModel(int id, string where)
	{
		GameObject model = transform.Find(where + "/" + id).gameObject;
		model.GetComponent<MainUI_AnimatorControl>().Hide();
		GameObject cur;
		if (curmodels.TryGetValue(where, out cur) && cur == model)
		{
			curmodels.Remove(where);
		}
	}
}
