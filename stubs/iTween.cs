// Stand-in for iTween: DrawLine only draws editor gizmos, so here it does nothing.
using UnityEngine;

public class iTween
{
    public static void DrawLine(Transform[] line, Color color) { }
}
