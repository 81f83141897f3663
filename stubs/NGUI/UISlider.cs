// Stand-in for NGUI's UISlider: a bar filled from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public float value = 1f;
}
