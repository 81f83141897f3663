// Stand-in for NGUI's UIButton: the sprite shown at rest and what a click runs.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public string normalSprite = "";
    public List<EventDelegate> onClick = new List<EventDelegate>();
}
