using UnityEngine;

/// <summary>
/// The warehouse's item list, the slots' parent: dragging the list moves this object. Where it
/// stands in the scene is the list's start, with the first slot in view.
/// </summary>
public class MainUI_CanKuItemWrap : MonoBehaviour {
	private Vector3 startpostion;

	void Awake () {
		startpostion = transform.localPosition;
	}

	/// <summary>
	/// After a tab is drawn: the list goes back to its start, where the first slot, the selected
	/// one, is in view.
	/// </summary>
	public void PanelPostionRest()
	{
		transform.localPosition = startpostion;
	}

	/// <summary>
	/// When the warehouse closes: the list goes back to its start, so it opens there again.
	/// </summary>
	public void PanelPostionRest1()
	{
		PanelPostionRest();
	}
}
