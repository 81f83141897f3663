using UnityEngine;

/// <summary>
/// 加载界面: Startloading shows the loading panel and loads the named scene.
/// </summary>
public class LoadingPanel : MonoBehaviour {

	public void Startloading(string scene)
	{
		NGUITools.SetActive(gameObject, true);
		Application.LoadLevel(scene);
	}
}
