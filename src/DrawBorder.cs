/*
 * In the editor, draws red guide lines around a 480 by 854 rectangle centred on this object's x
 * and y, plus three horizontal rules across it; every line sits at z 2, whatever the object's
 * depth.
 */
using UnityEngine;

public class DrawBorder : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	void OnDrawGizmos ()
	{
		
		Gizmos.color = Color.red;
		// This is the bottom edge: 240 is half the 480 width and 427 is half the 854 height.
		Vector3 from = new Vector3 (transform.position.x - 240, transform.position.y - 427, 2);
		Vector3 to = new Vector3 (transform.position.x + 240, transform.position.y - 427, 2);
		Gizmos.DrawLine (from, to);
		
		// This rule lies 180 units above the bottom edge.
		from = new Vector3 (transform.position.x - 240, transform.position.y - 247, 2);
		to = new Vector3 (transform.position.x + 240, transform.position.y - 247, 2);
		Gizmos.DrawLine (from, to);		
		
		from = new Vector3 (transform.position.x + 240, transform.position.y - 427, 2);
		to = new Vector3 (transform.position.x + 240, transform.position.y + 427, 2);
		Gizmos.DrawLine (from, to);
		
		from = new Vector3 (transform.position.x + 240, transform.position.y + 427, 2);
		to = new Vector3 (transform.position.x - 240, transform.position.y + 427, 2);
		Gizmos.DrawLine (from, to);
		
		// These two rules lie 70 and 150 units below the top edge at +427.
		from = new Vector3 (transform.position.x + 240, transform.position.y + 357, 2);
		to = new Vector3 (transform.position.x - 240, transform.position.y + 357, 2);
		Gizmos.DrawLine (from, to);
		
		from = new Vector3 (transform.position.x + 240, transform.position.y + 277, 2);
		to = new Vector3 (transform.position.x - 240, transform.position.y + 277, 2);
		Gizmos.DrawLine (from, to);		
		
		from = new Vector3 (transform.position.x - 240, transform.position.y + 427, 2);
		to = new Vector3 (transform.position.x - 240, transform.position.y - 427, 2);
		Gizmos.DrawLine (from, to);
	}
}
