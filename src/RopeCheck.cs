using UnityEngine;

public class RopeCheck : Plate {

	// Use this for initialization
	void Update()
	{	
	}

	public override void DealMessage2()
	{
		// Message 2 removes the rope outright.
		GameObject.Destroy (gameObject);
	}
}
