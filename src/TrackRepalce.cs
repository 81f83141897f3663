/*
 * Reports a segment's transform, length and kind to CenterFPU.TrackReplace when the player leaves
 * this trigger, so the segment can be recycled ahead.
 */
using UnityEngine;

public class TrackRepalce : MonoBehaviour
{
    public enum Tracktype
    {
        Line, Curve
    }
    public Tracktype tracktype;
    public Transform track;
    public float length = 0;
    /// <summary>
    /// Fires on exit, so the segment is recycled only once the player has fully left it.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if(tracktype == Tracktype.Curve)
                CenterFPU.Getinstance.TrackReplace(track.transform, length, "Curve");
            else
                CenterFPU.Getinstance.TrackReplace(track.transform, length, "Line");

        }
    }
}
