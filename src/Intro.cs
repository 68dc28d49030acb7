/*
 * Drives the intro screen. Awake binds to the Android activity through JNI and asks it for an ad
 * at position 2, and Start begins the looping start music. Update sends mouse input to
 * DealMouseDown, which raycasts the buttons and swaps their sprites, and to DealMouseUp, which
 * acts on the last hit. The first release on ButtonNext slides ManBg left; a later one, or
 * ButtonSkip at any time, resets to map 0 level 0, closes the ad and fades into that level.
 */
using System;
using UnityEngine;

public class Intro : MonoBehaviour
{
	GameObject ManBg;
	SplashScreen sps;
	ManageData gd;
	Sound sd;
	private RaycastHit hitt;
	/// <summary>
	/// The state is 0 while waiting, 1 while ManBg slides, and 2 once it has stopped.
	/// </summary>
	int currentstate=0;
	
	
	// On some phones or devices, you need to call this in advance,
	// otherwise your class won't be initialized on the first OnClickEvent call 
	// because JNI will crash, Unity3D has bugs on some devices dealing with JNI.	
	private IntPtr obj_Activity;
	private IntPtr cls_OurAppNameActivityClass;	
	/// <summary>
	/// This is the visible width in world units; Start replaces it with 854 times the camera
	/// aspect.
	/// </summary>
	private float cscreenw=480;	
	void Awake ()
	{
		AndroidJNI.AttachCurrentThread (); 
		InitAndroidCall ();	
		// This call needs InitAndroidCall to run first, because it uses the class and activity
		// handles set there.
		CallAdDisplay (2);
	}		
	void Start ()
	{	
		
		ManBg = GameObject.Find ("ManBg");
		sps = (SplashScreen)GetComponent (typeof(SplashScreen));
		
		GameObject gdobj = GameObject.Find ("MapData");
		gd = (ManageData)gdobj.GetComponent (typeof(ManageData));
		
		GameObject sound = GameObject.Find ("ManSound");
		sd = (Sound)sound.GetComponent (typeof(Sound));
		if (!sd.isPlaying ("start")) 
			sd.PlaySource ("start", true, 2);
		
		GameObject MainCam = GameObject.Find ("Main Camera");
		Camera cam = (Camera)MainCam.GetComponent (typeof(Camera));
		
		float cscreenh = 854;
		cscreenw = cscreenh * cam.aspect;
	}	
	void InitAndroidCall ()
	{		
		cls_OurAppNameActivityClass = AndroidJNI.FindClass ("com/eltania/phisics/dino/Action_DinoActivity");
		// Get the current activity
		IntPtr cls_UnityPlayer = AndroidJNI.FindClass ("com/unity3d/player/UnityPlayer");
		IntPtr fid_Activity = AndroidJNI.GetStaticFieldID (cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
		obj_Activity = AndroidJNI.GetStaticObjectField (cls_UnityPlayer, fid_Activity);	
	}
	void CallAdDisplay (int pos)
	{		
		IntPtr method_StartAd = AndroidJNI.GetMethodID (cls_OurAppNameActivityClass, "StartAd", "(I)V");
		// StartAd is called only when the current activity is an instance of the looked-up class;
		// otherwise nothing happens.
		if (AndroidJNI.IsInstanceOf (obj_Activity, cls_OurAppNameActivityClass)) {
			jvalue[] TempParams = new jvalue[1];
			TempParams [0].i = pos;
			AndroidJNI.CallVoidMethod (obj_Activity, method_StartAd, TempParams);
			
		}
	}
	
	void CallAdClose ()
	{		
		IntPtr method_EndAd = AndroidJNI.GetMethodID (cls_OurAppNameActivityClass, "EndAd", "()V");
		if (AndroidJNI.IsInstanceOf (obj_Activity, cls_OurAppNameActivityClass)) {
			jvalue[] TempParams = new jvalue[1];
			AndroidJNI.CallVoidMethod (obj_Activity, method_EndAd, TempParams);		
		}
	}	
	
	// Update is called once per frame
	void Update ()
	{
		// While the button is held, DealMouseDown runs every frame, so the raycast and sprite
		// checks repeat.
		if (Input.GetMouseButton (0)) {
			DealMouseDown ();
		} else if (Input.GetMouseButtonUp (0)) {
			DealMouseUp ();
		}
		if (currentstate == 1) {
			// The stop point depends on screen width. An aspect of 0.75 gives 640.5, so ManBg
			// stops at -640.5; at 9:16 the width is about 480, so it stops at -600.
			if (600 < cscreenw) {
				if (ManBg.transform.position.x > -640.5f) {
					// ManBg moves left at 600 units per second.
					ManBg.transform.Translate (-Time.deltaTime * 600, 0, 0);
				} else {
					ManBg.transform.position = new Vector3 (-640.5f, ManBg.transform.position.y, ManBg.transform.position.z);
					currentstate = 2;
				}
			} else {
				if (ManBg.transform.position.x > -600f) {
					ManBg.transform.Translate (-Time.deltaTime * 600, 0, 0);
				} else {
					ManBg.transform.position = new Vector3 (-600f, ManBg.transform.position.y, ManBg.transform.position.z);
					currentstate = 2;
				}
			}
		}
	}
	void DealMouseDown ()
	{
		Ray ray = camera.ScreenPointToRay (Input.mousePosition);
		
		// Only colliders on layer 8 are hit, and the hit is kept in hitt for DealMouseUp.
		if (Physics.Raycast (ray, out hitt, Mathf.Infinity, 1 << 8)) {
			if (hitt.transform != null) {
				if (hitt.transform.gameObject.name == "ButtonNext") {
					exSprite es = (exSprite)hitt.transform.gameObject.GetComponent (typeof(exSprite));
					
					int index = es.atlas.GetIndexByName ("com_btn_next_down");
					
					// The index check means the button sound plays only when the sprite actually
					// changes to pressed.
					if (es.index != index) {
						sd.PlaySource ("button", false, (int)AudioType.SoundList);
						es.SetSprite (es.atlas, index, false);
					}
					GameObject skip = GameObject.Find ("ButtonSkip");
					es = (exSprite)skip.GetComponent (typeof(exSprite));
					
					index = es.atlas.GetIndexByName ("com_btn_skip_up");
					
					if (es.index != index) {
						es.SetSprite (es.atlas, index, false);
					}
				} else if (hitt.transform.gameObject.name == "ButtonSkip") {
					exSprite es = (exSprite)hitt.transform.gameObject.GetComponent (typeof(exSprite));
					
					int index = es.atlas.GetIndexByName ("com_btn_skip_down");
					
					if (es.index != index) {
						sd.PlaySource ("button", false, (int)AudioType.SoundList);
						es.SetSprite (es.atlas, index, false);
					}
					GameObject skip = GameObject.Find ("ButtonNext");
					es = (exSprite)skip.GetComponent (typeof(exSprite));
					
					index = es.atlas.GetIndexByName ("com_btn_next_up");
					
					if (es.index != index) {
						es.SetSprite (es.atlas, index, false);
					}
				}
			}
			
		} else {
			
			// Pressing away from the buttons puts both back to their up sprites.
			GameObject next = GameObject.Find ("ButtonNext");
			exSprite es = (exSprite)next.GetComponent (typeof(exSprite));
			int index = es.atlas.GetIndexByName ("com_btn_next_up");
			if (es.index != index) {					
				es.SetSprite (es.atlas, index, false);
			}
			GameObject skip = GameObject.Find ("ButtonSkip");
			es = (exSprite)skip.GetComponent (typeof(exSprite));
			index = es.atlas.GetIndexByName ("com_btn_skip_up");
			if (es.index != index) {					
				es.SetSprite (es.atlas, index, false);
			}
		}
		
	}
	
	void DealMouseUp ()
	{
		// No new raycast is made on release; this uses the hit stored by the last DealMouseDown.
		if (hitt.transform != null) {
			if (hitt.transform.gameObject.name == "ButtonNext") {
				// In state 1, while ManBg is still sliding, releasing on Next does nothing.
				if (currentstate == 0) {
					exSprite es = (exSprite)hitt.transform.gameObject.GetComponent (typeof(exSprite));
					
					int index = es.atlas.GetIndexByName ("com_btn_next_up");
					
					es.SetSprite (es.atlas, index, false);
					currentstate = 1;
				} else if (currentstate == 2) {
					sd.StopPlay ("start");
					gd.CurrentMap = 0;
					gd.CurrentLevel = 0;
					
					// The level name is taken from map 0, level 0 of ManageData.
					ManageData.LevlelData ld = gd.Map [gd.CurrentMap].LD [gd.CurrentLevel];					
					sps.levelToLoad = ld.LevelName;
					// The ad is closed before the fade starts.
					CallAdClose ();
					sps.StartFade ();
				}
				
			} else if (hitt.transform.gameObject.name == "ButtonSkip") {
				sd.StopPlay ("start");
				gd.CurrentMap = 0;
				gd.CurrentLevel = 0;
				ManageData.LevlelData ld = gd.Map [gd.CurrentMap].LD [gd.CurrentLevel];									
				sps.levelToLoad = ld.LevelName;
				CallAdClose ();
				sps.StartFade ();
			}
		}
	}
}
