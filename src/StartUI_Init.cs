/*
 * Sets up the start screen. It activates the player, sound and SDK objects only when no object
 * with the matching name already exists, then animates the background by cycling through textures.
 */
using UnityEngine;
using System.Collections.Generic;
public class StartUI_Init : MonoBehaviour {
    [SerializeField]
    private GameObject player;
    public GameObject soundmange;
    public GameObject sdk;
    public GameObject sdk_message;
    [SerializeField]
    private UITexture bgeffect;
    [SerializeField]
    private UITexture ico;
    private bool isbgeffect;
    private bool isicoeffect;
    private int curbgpoint;
    private int curicopoint;
    public List<Texture> covereffect1=new List<Texture>();
    private void Awake()
    {
        if (!GameObject.Find("player"))
        {
            player.SetActive(true);
        }
        if (!GameObject.Find("sound"))
        {
            soundmange.SetActive(true);
        }
        if (!GameObject.Find("ReturnKey"))
        {
            sdk.SetActive(true);
        }
        if (!GameObject.Find("Info"))
        {
            sdk_message.SetActive(true);
        }
    }
    
    void Start () {
        curbgpoint = 0;
        curicopoint = 0;
        isbgeffect = true;
        isicoeffect = true;
	}

	void Update () {
        if (isbgeffect)
        {
            // Advances covereffect1 by one texture every fifth frame and wraps to the first. The
            // list needs at least one texture; with 12 textures the loop takes 60 frames.
            if (Time.frameCount % 5 == 0)
            {
                bgeffect.mainTexture = covereffect1[curbgpoint];
                curbgpoint++;
                if (curbgpoint >= covereffect1.Count)
                {
                    curbgpoint = 0;
                }
            }
        }
	}
}
