/*
 * A physics piece built on SuperObject whose message handlers change its behaviour. On message 100
 * it stops listening, forwards its queued message IDs, spawns a particle effect and destroys
 * itself. Message 1 locks it to the XY plane, and message 2 lets its fixed joint break.
 */
using UnityEngine;

public class Plate : SuperObject {
	
	public GameObject particle;
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 
	public override void DealMessage100(Vector3 pos)
	{
		// Unsubscribing first keeps the messages forwarded below from being delivered back to this
		// object.
		cks.JointMes -=new Click.JointMessageObj(JointMessage);
		for(int i=0;i<5;i++)
		{
			// Only positive entries in the first five MesArray slots are sent; zero or negative
			// entries are skipped.
			if(MesArray[i]>0)
			cks.OnJointMes(this.gameObject,MesArray[i],Vector3.zero);
		}
		GameObject go = (GameObject)Instantiate(particle);
		// The effect spawns at the plate's position but 10 units lower in z.
		go.transform.position=new Vector3(   this.gameObject.transform.position.x,this.gameObject.transform.position.y,this.gameObject.transform.position.z-10);
	  DestroyObject(this.gameObject);
	}
	public override void DealMessage1()
	{
		this.rigidbody.constraints =RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
	}
	public override void   DealMessage2()
	{
		
		FixedJoint fj=(FixedJoint)this.GetComponent(typeof(FixedJoint));
		// Zero break force and torque let any load on the joint break it.
		fj.breakForce=0f;
		fj.breakTorque=0f;
		
	}
}
