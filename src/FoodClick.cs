/*
 * Highlights this object when the StartMenu component on Main Camera reports a mouse press on it,
 * scaling it to 1.1 with a button sound, and scales it back to 1.0 when the press lands elsewhere;
 * state records which of the two applies.
 */
using UnityEngine;
public class FoodClick : MonoBehaviour
{
	StartMenu sms;
	int state;
	Sound sd;
	// Use this for initialization
	void Start ()
	{
		state = 0;
		GameObject main = GameObject.Find ("Main Camera");
		sms = (StartMenu)main.GetComponent (typeof(StartMenu));
		sms.MouseMes += new StartMenu.MouseDownObj (MouseMessage);
		
		main = GameObject.Find ("ManSound");
		sd = (Sound)main.GetComponent (typeof(Sound));
	}	
	// Update is called once per frame
	void Update ()
	{
		
	}	
	void OnDestroy ()
	{
		
	}	
	public void MouseMessage (GameObject src, int Mesid, Vector3 pos)
	{		
		if (src == this.gameObject) {
			// The scale check means the sound plays only on the first press, not on repeated
			// messages.
			if (this.gameObject.transform.localScale.x != 1.1f) {
				sd.PlaySource ("button", false, (int)AudioType.SoundList);
				this.gameObject.transform.localScale = new Vector3 (1.1f, 1.1f, 1);	
				this.state = 1;
			}						
		} else if (this.gameObject.transform.localScale.x != 1.0f) {
			this.gameObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1);	
			this.state = 0;
		}
	}	
}
