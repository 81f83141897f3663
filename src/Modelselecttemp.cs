/*
 * Shows the player's chosen character, car and weapon by activating the child objects whose names
 * equal the ids stored on Player, and moves the camera between p1 and p2. init hides everything,
 * puts the camera at p2 and activates the matches. Characters whose id is 5 or less start at zero
 * scale and are set to 1.3 scale by wait after a short Invoke. hidepanel puts the camera at p1 and
 * hides all three sets.
 */
using UnityEngine;

public class Modelselecttemp : MonoBehaviour
{

	//player
	public GameObject[] players;
	public GameObject[] car;
	public GameObject[] weapon;
	public GameObject camera;
	//位置
	public Vector3 p1;
	public Vector3 p2;
	
	GameObject curobject = null;
	
	public void init ()
	{
		camera.transform.localPosition = p2;
		hide ();
		
		Player player = Player.GetInstance ();
		
		
		for (int i = 0; i < players.Length; i++) {
			
			if (players [i].name == player.chaorenid.ToString()) {
				
				curobject = players [i];
				// Character object names must parse as integers, and a match must exist, because
				// curobject's name is read again below and in wait.
				if (int.Parse (curobject.name) <= 5)
				{
					curobject.transform.localScale = Vector3.zero;
				}
				players [i].SetActive (true);
				break;
			}
		}
		for (int i = 0; i < car.Length; i++) {
			
			if (car [i].name == player.carid.ToString()) {
				car [i].SetActive (true);
				break;
			}
		}
		for (int i = 0; i < weapon.Length; i++) {
			
			if (weapon [i].name == player.weaponid.ToString()) {
				weapon [i].SetActive (true);
				break;
			}
		}
		
		// Character "1" waits 0.2 s before the scale change; all others wait 0.1 s.
		if (curobject.name == "1") {
			Invoke ("wait", 0.2f);
		} else {
			Invoke ("wait", 0.1f);
		}
		
	}

	void hide ()
	{
		for (int i = 0; i < players.Length; i++) {
			
			players [i].SetActive (false);
		}
		for (int i = 0; i < car.Length; i++) {
			
			car [i].SetActive (false);
		}
		for (int i = 0; i < weapon.Length; i++) {
			
			weapon [i].SetActive (false);
		}
	}
	
	
	
	/// <summary>
	/// 隐藏
	/// </summary>
	public void hidepanel ()
	{
		camera.transform.localPosition = p1;
		hide ();
	}
	void wait ()
	{
		if (int.Parse (curobject.name) <= 5) {
			curobject.transform.localScale = Vector3.one*1.3f;
		}
	}
	void AudioPlay()
	{
	}

}
