using UnityEngine;

/// <summary>
/// Set in the warehouse's scene (MainUI_CanKu.TPInitState); nothing reads or calls it.
/// </summary>
public class TweenPostionInitState : MonoBehaviour {
}
