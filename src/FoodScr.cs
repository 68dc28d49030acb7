/*
 * Listens for joint messages from the Click component on Main Camera, and reacts only to messages
 * that match a configured sender and id pair.
 */
using UnityEngine;

public class FoodScr : MonoBehaviour
{
	Click cks;
	
	/// <summary>
	/// These are parallel arrays: slot i pairs an expected sender with its message id, and empty
	/// sender slots are skipped.
	/// </summary>
	public int[] MesidArray = new int[5];
	public GameObject[] SrcOjbArray = new GameObject[5];
	// Use this for initialization
	void Start ()
	{
		GameObject main = GameObject.Find ("Main Camera");
		cks = (Click)main.GetComponent (typeof(Click));
		cks.JointMes += new Click.JointMessageObj (JointMessage);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void JointMessage (GameObject src, int Mesid, Vector3 pos)
	{		
		for (int i=0; i<5; i++) {
			if (SrcOjbArray [i] != null) {
				if (SrcOjbArray [i] == src && Mesid == MesidArray [i]) {
					if (Mesid == 1) {
						// Message 1 freezes z movement and x and y rotation.
						rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					} else if (Mesid == 2) {
		
						
				FixedJoint fj = (FixedJoint)GetComponent(typeof(FixedJoint));	
						
						
						// Message 2 sets both limits to zero, so the fixed joint breaks under any
						// force.
						fj.breakForce = 0;
						fj.breakTorque = 0;
					}
				}
			}
		}		
	}
}
