// Stand-in for NGUI's UIWidget: what a drawn UI element holds (colour, alpha, depth, size);
// nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}
