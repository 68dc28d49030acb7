/*
 * Decides whether a click lands on this plate's triangular half and, if it does, forwards the
 * plate's stored messages, spawns a particle effect and destroys the plate. ClickMy splits the
 * collider's box along a diagonal from one bottom corner. DealMessage100 acts only when the click
 * falls in the half that mType selects.
 */
using UnityEngine;

public class PlateCheck : Plate {

	public int mType;

	// Use this for initialization
	void Update()
	{	
	}

	bool ClickMy(Vector3 pos){
		
		if ( mType == 1 || mType == 3 )
		{
			Vector3 left = new Vector3(transform.position.x-gameObject.collider.bounds.size.x/2,
			                           transform.position.y-gameObject.collider.bounds.size.y/2,
			                           0 );
			
			// Types 1 and 3 measure from the bottom-left corner. For a 2x2 box at the origin that
			// corner is (-1,-1), so pos (0.5,-0.5) gives 0.5 < 1.5 and counts as a hit for type 1.
			if ( pos.y - left.y < pos.x - left.x )
			{
				if ( mType == 1 ){
					return true;
				}
			}else{					
				if ( mType == 3 ){
					return true;
				}
			}
		}
		else if ( mType == 2 || mType == 4 )
		{
			Vector3 right = new Vector3(transform.position.x+gameObject.collider.bounds.size.x/2,
			                            transform.position.y-gameObject.collider.bounds.size.y/2,
			                            0 );
			
			if ( Mathf.Abs(pos.y - right.y) < Mathf.Abs(pos.x - right.x) )
			{
				if ( mType == 2 )
				{
					return true;
				}
			}else{
				if ( mType == 4 ){
					return true;
				}
			}
		}
		return false;
	}

	public override void DealMessage100(Vector3 pos)
	{		
		if ( ClickMy(pos) == false )
		{
			return;
		}

		cks.JointMes -= new Click.JointMessageObj(JointMessage);
		for ( int i = 0; i < 5; i++ )
		{
			if ( MesArray[i] > 0 )
			{
				cks.OnJointMes(gameObject,MesArray[i],Vector3.zero);
			}
		}

		GameObject particlego = GameObject.Instantiate(particle) as GameObject;
		particlego.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z -10);
		GameObject.DestroyObject(gameObject);
	}
}
