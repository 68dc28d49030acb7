/*
 * Runs a step-by-step hint overlay. StartDisplay shows the layers and places the hand animation
 * beside the first child. Each HintOver call, reached through HintAnimor, stops the current
 * child's tween, then fades in and shakes the next child. It then tweens the animation to the
 * child after that and replays it on arrival. StopDisplay hides everything, and bLargeAd decides
 * whether both also ask Dino for an ad.
 */
using UnityEngine;

public class HintMan : MonoBehaviour
{
	
	
	
	public GameObject[] ChildrenObj;
	public GameObject BgObj;
	public GameObject HalfObj;
	public GameObject HintBut;
	public GameObject LevelDis;
	public GameObject LightObj;
	public GameObject AniObj;
	public GameObject TapObj;
	exSpriteAnimation HintAni;
	Dino DinoScript;
	
	/// <summary>
	/// StepCur is -2 before StartDisplay and after StopDisplay, -1 right after StartDisplay, and
	/// otherwise the index of the child shown last.
	/// </summary>
	public int StepCur=-2;
	
	public bool bShake=true;
	public bool bLargeAd=true;
	
	
	// Use this for initialization
	void Start ()
	{
		
		for (int i=0; i<ChildrenObj.Length; i++) {
			ChildrenObj [i].active = false;
		}
		
		BgObj.active = false;
		LightObj.active = false;
		HalfObj.active = false;
		
		HintAni = (exSpriteAnimation)AniObj.GetComponent (typeof(exSpriteAnimation));
		AniObj.active = false;
		
		TapObj.transform.localPosition = new Vector3 (0, -53.02802f, 1);
		TapObj.active = false;
		
		DinoScript = (Dino)GameObject.Find ("Dino").GetComponent (typeof(Dino));
	}
	
	public void HintOver ()
	{
		ShakeOver ();
		if (StepCur + 1 < ChildrenObj.Length) {
			// The animation stays one child ahead of StepCur, offset by (93, -77). With three
			// children it reaches child 1 after the first HintOver and child 2 after the second;
			// the third hides it.
			iTween.MoveTo (AniObj, iTween.Hash ("position", ChildrenObj [StepCur + 1].transform.localPosition + new Vector3 (93, -77, 0), "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncompletetarget", gameObject, "oncomplete", "MoveOver"));
		} else {
			AniObj.renderer.enabled = false;
		}
	}
	public void MoveOver ()
	{
		HintAni.PlayDefault ();
	}
	
	public void StartDisplay ()
	{
		// An active background means the hint is already showing, so repeat calls return at once.
		if (BgObj.active)
			return;
		LightObj.active = true;
		
		BgObj.active = true;
		HalfObj.active = true;
		AniObj.active = true;
		TapObj.active = true;

		GameObject MainCam = GameObject.Find ("Main Camera");
		Camera cam = (Camera)MainCam.GetComponent (typeof(Camera));		
		float cscreenh = 854;
		// The screen height of 854 times the aspect gives the visible width, for example about 480
		// at 9:16; narrower backgrounds are stretched to that width.
		float cscreenw = cscreenh * cam.aspect;
		
		exSprite es = (exSprite)BgObj.GetComponent (typeof(exSprite));
		if (es.width < cscreenw) {		
			es.customSize = true;
			es.width = cscreenw;			
		}		
		es = (exSprite)HalfObj.GetComponent (typeof(exSprite));
		if (es.width < cscreenw) {		
			es.customSize = true;
			es.width = cscreenw;			
		}
		
		HintAni = (exSpriteAnimation)AniObj.GetComponent (typeof(exSpriteAnimation));
		
		AniObj.transform.localPosition = ChildrenObj [0].transform.localPosition + new Vector3 (93, -77, 0);
		StepCur = -1;
		
		
		HintAni.PlayDefault ();
		if(	bLargeAd)
			DinoScript.CallAdDisplay (3);
	}
	
	public void StopDisplay ()
	{
		// HintBut being active is the guard, and it is switched off below, so a second call does
		// nothing.
		if (HintBut.active) {
			for (int i=0; i<ChildrenObj.Length; i++) {
				ChildrenObj [i].active = false;
			}
			BgObj.active = false;
			HalfObj.active = false;
			HintBut.active = false;
			LightObj.active = false;
			HintAni.Stop ();
			
			AniObj.active = false;
			
			TapObj.active = false;
			// LevelDis moves up 720 units on each call that passes the guard.
			LevelDis.transform.localPosition = LevelDis.transform.localPosition + new Vector3 (0, 720.0f, 0);
			StepCur=-2;
			if(	bLargeAd)
			DinoScript.CallAdDisplay (1);
		}
	}

	public void ShakeStep (int i)
	{
		GameObject Bg = ChildrenObj [i];
		Bg.active = true;
		iTween.FadeFrom (Bg, iTween.Hash ("amount", 0f, "alpha", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "delay", 0f));
		
		if (bShake)
		iTween.ShakePosition (Bg, iTween.Hash ("x", 4f, "time", 2f, "islocal", true, "looptype", iTween.LoopType.none));
		
		
	}

	public void ShakeOver ()
	{
		if ((StepCur >= 0)) {			
			GameObject Pre = ChildrenObj [StepCur];
	


			iTween.Stop (Pre);
			
		}
		// Advancing before the bounds check lets StepCur reach ChildrenObj.Length, at which point
		// nothing more is shaken.
		StepCur++;
		if (StepCur < ChildrenObj.Length)
			ShakeStep (StepCur);
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
