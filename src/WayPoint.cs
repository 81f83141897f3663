/*
 * A waypoint named "A<n>" under a parent named "path<m>", whose own parent holds the
 * WaypointMange. It builds the next point's name by putting n+1 in place of n and asks the manager
 * for its position.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour
{
    public int curindex;
    public int Curindexparent;

    private WaypointMange waypointmange;


	void Start () 
    {
        // Throws on names that are not "A" followed by digits.
        curindex = int.Parse(this.gameObject.name.Replace("A",string.Empty));
        Curindexparent = int.Parse(this.transform.parent.name.Replace("path",string.Empty));
        waypointmange = this.transform.parent.parent.GetComponent<WaypointMange>();
   	}
    public Vector3 GetNextpoint()
    {
        // For "A4" this looks up "A5" in path Curindexparent.
        return waypointmange.GetNextPoint(Curindexparent, gameObject.name.Replace(curindex.ToString(), (curindex + 1).ToString()));
    }
	public Vector3 GetNextpoint_Left(int pathindex)
	{
        // The path number looked up is the given one plus 3.
        pathindex += 3;
		return waypointmange.GetNextPoint_Left(pathindex,gameObject.name.Replace(curindex.ToString(),(curindex+1).ToString()));
	}
	public Vector3 GetNextpoint_Right(int pathindex)
	{
        pathindex += 3;
		return waypointmange.GetNextPoint_Right(pathindex,gameObject.name.Replace(curindex.ToString(),(curindex+1).ToString()));
	}
}
