/*
 * Sets this sprite to the atlas entry named food plus ManageData's FoodType, and plays fall2 when
 * it hits anything whose name lacks PlateEnemy.
 */
using UnityEngine;

public class FoodOver : MonoBehaviour
{
	Sound sd;
	float PlayStart;
	
	// Use this for initialization
	void Start ()
	{
		GameObject main = GameObject.Find ("ManSound");
		sd = (Sound)main.GetComponent (typeof(Sound));
	
		PlayStart = Time.fixedTime;		
		
		main = GameObject.Find ("MapData");
		ManageData md = (ManageData)main.GetComponent (typeof(ManageData));
		
		exSprite es = (exSprite)this.gameObject.GetComponent (typeof(exSprite));
		int index = es.atlas.GetIndexByName ("food" + md.FoodType);
		es.SetSprite (es.atlas, index, false);

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnCollisionEnter (Collision obj)
	{	
		if (obj.gameObject.name.IndexOf ("PlateEnemy")<0) {	
			// Limits the sound to once per half second of fixed time, so hits at 1.0 and 1.3 give
			// a single sound.
			if (Time.fixedTime - PlayStart > 0.5) {	
				sd.PlaySource ("fall2", false, (int)AudioType.SoundList);
				PlayStart = Time.fixedTime;
			}
			
		}
	}
}
