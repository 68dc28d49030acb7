using UnityEngine;

/// <summary>
/// Forwards trigger contacts on this object to the Dino script, which decides what each contact
/// means.
/// </summary>
public class DinoTrigger : MonoBehaviour
{		
	private float triggertime;
	private GameObject triggerobj;
	
	// Use this for initialization
	void Start ()
	{
		triggertime = Time.deltaTime;
		triggerobj = null;
	}
	// Update is called once per frame
	void Update ()
	{	
	}	
	
	void OnTriggerEnter (Collider obj)
	{				
		// triggerobj is only ever null, so every contact is forwarded.
		if (triggerobj!=obj.gameObject) {
			GameObject dino = GameObject.Find ("Dino");
			Dino dinoScrpit = (Dino)dino.GetComponent (typeof(Dino));
			dinoScrpit.DealCollider (gameObject, obj);			
		}		
	}

}
