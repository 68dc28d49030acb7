using UnityEngine;

/// <summary>
/// Animation-event relay from the hint hand to HintMan; it falls back to the object named "Hint"
/// when the parent has no HintMan.
/// </summary>
public class HintAnimor : MonoBehaviour
{
	public HintMan hm;
	// Use this for initialization
	void Start ()
	{
		hm = (HintMan)transform.parent.gameObject.GetComponent (typeof(HintMan));
		if (hm == null) {
			
			GameObject findhint = GameObject.Find ("Hint");
			hm = (HintMan)findhint.GetComponent (typeof(HintMan));
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void HintAniOver ()
	{
		hm.HintOver ();
	}
}
