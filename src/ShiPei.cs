using UnityEngine;

public class ShiPei : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject ob = GameObject.Find("Main Camera") ;
		Camera c = (Camera)ob.GetComponent(typeof(Camera));
		// 854 is the design height. At aspect 1.78 the target width is about 1520.
		float designHeight = 854f;
		float Targetwidth = designHeight * c.aspect;
		
		exSprite sp = (exSprite)GetComponent (typeof(exSprite));

		// Only widens the sprite, never narrows it.
		if ( sp.width < Targetwidth )
		{
			sp.customSize = true;
			sp.width = Targetwidth;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
