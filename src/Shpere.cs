/*
 * A sphere that reacts to numbered messages. Message 100 forwards its stored messages, spawns a
 * particle 10 units lower in z and destroys the sphere; 1 sets its rigidbody constraints; 2
 * weakens its fixed joint.
 */
using UnityEngine;

public class Shpere : SuperObject {

	public GameObject particle;

	// Use this for initialization
	void Update () {
	}

	public override void DealMessage100(Vector3 pos)
	{	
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

	public override void DealMessage1()
	{	

		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	}

	public override void DealMessage2()
	{
		FixedJoint hj = (FixedJoint)GetComponent (typeof(FixedJoint));
		// With zero break force and torque, the joint breaks under any load.
		hj.breakForce = 0;
		hj.breakTorque = 0;

	}
}
