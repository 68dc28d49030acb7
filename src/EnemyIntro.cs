/*
 * Shows the AvoidIntro animation once. In step 0 it polls every frame until exactly one
 * MainCamera-tagged object exists; step 1 hides the animation after six seconds of fixed time;
 * step 2 does nothing further.
 */
using UnityEngine;

public class EnemyIntro : MonoBehaviour
{	
	int step;
	float starttime;
	GameObject EnemyIntroOb;
	// Use this for initialization
	void Start ()
	{
		EnemyIntroOb = GameObject.Find ("AvoidIntro");
		EnemyIntroOb.active = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (step == 0) {	
			GameObject[] objs = GameObject.FindGameObjectsWithTag ("MainCamera");
			if (objs.Length == 1) {
				EnemyIntroOb.active = true;
				exSpriteAnimation spriteAni = (exSpriteAnimation)EnemyIntroOb.GetComponent (typeof(exSpriteAnimation));
				spriteAni.PlayDefault ();
				step = 1;
				starttime = Time.fixedTime;				
			}
		} else if (step == 1) {			
			if (Time.fixedTime - starttime > 6.0f) {
				EnemyIntroOb.active = false;
				step = 2;				
			}
		}
	}
}
