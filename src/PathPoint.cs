/*
 * Node in a linked path: each point names the next one and carries end, teleport and open flags.
 * In the editor it draws the link as a green line, or red when closed, with an arrowhead at the
 * midpoint.
 */
using UnityEngine;

public class PathPoint : MonoBehaviour {

	public PathPoint NextPoint;
	public bool IsEndPoint=false;
	public bool TeleportNext=false;
	
	public bool Open=true;
	public EventSender eventSender;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDrawGizmos()
	{
		Gizmos.color=Color.green;
		if(!IsEndPoint)
		{
			if(NextPoint!=null)
			{
				if(!Open)
				{
					Gizmos.color=Color.red;
				}
				Gizmos.DrawLine(transform.position,NextPoint.transform.position);
				Vector3 center=0.5f*(transform.position+NextPoint.transform.position);
				Vector3 d=transform.position-NextPoint.transform.position;
				d.Normalize();
				// d points back toward this point, so the two 30 degree lines form a chevron aimed
				// at NextPoint.
				Gizmos.DrawLine(center,center+Quaternion.Euler(new Vector3(0f,30f,0f))*d);
				Gizmos.DrawLine(center,center+Quaternion.Euler(new Vector3(0f,-30f,0f))*d);
			}
		}
		
	}
}
