/*
 * On start, for a reference height of 854, a camera aspect that gives a width above 600 moves bg1
 * to x 640.5, z 800; an aspect of 0.5625 gives about 480 and leaves it where it is.
 */
using UnityEngine;

public class ManIntro : MonoBehaviour {
	
	public ManIntro()
	{
		 
	}
	// Use this for initialization
	void Start () {

    
		GameObject ob = GameObject.Find("Main Camera");
		
		Camera maincamear = (Camera)ob.GetComponent(typeof(Camera));
		
		float initialHeight=854f;
		
		float currentWidth=initialHeight*maincamear.aspect;
		
		
		if (600 < currentWidth)
		{
			{
              GameObject Tmobj = GameObject.Find("bg1");
              Tmobj.transform.position = new Vector3(640.5f, 0, 800);

            }
		}

	}
	// Update is called once per frame
	void Update () {
	}


}
