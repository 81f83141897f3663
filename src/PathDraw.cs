/*
 * Draws a yellow editor gizmo line through the paths transforms using iTween.
 */
using UnityEngine;

public class PathDraw : MonoBehaviour
{
    public Transform[] paths;


    void OnDrawGizmos()
    {

        iTween.DrawLine(paths, Color.yellow);

    }

}
