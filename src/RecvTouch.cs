/*
 * Turns mouse input into broadcast messages and drives ads through Android JNI. Awake attaches the
 * thread, caches the current Activity and the app's activity class, then shows a banner. Start
 * looks up the camera and MapData and draws the current map's star counts. Each frame, Update
 * raycasts the pointer against layer 8 and raises JointMes for subscribers, and OnDestroy frees
 * the interstitial and closes the ad.
 */
using UnityEngine;

public class RecvTouch : MonoBehaviour {
	public delegate void JointMessageObj(GameObject Src,int MessageID,Vector3 pos);
	public event JointMessageObj JointMes;

	public void OnJointMes(GameObject Src,int MessageID,Vector3 pos)
	{
		// With no subscribers the event is null and the message is dropped.
		if ( JointMes != null )
		{
			JointMes(Src,MessageID,pos);
		}
	}
	GameObject camgo;
	RaycastHit hitt;
	private ManageData gd;

	System.IntPtr obj_Activity;
	System.IntPtr cls_OurAppNameActivityClass;

	
	// Use this for initialization
	void Awake()
	{
		AndroidJNI.AttachCurrentThread();
		// Must run before any Call* method, because those use the activity object and class
		// handles that it fills in.
		InitAndroidCall();
		CallAdDisplay (1);
	}

	void Start () {
		camgo = 		GameObject.Find("Main Camera") ;
		GameObject ob = GameObject.Find("MapData");
		gd = (ManageData)ob.GetComponent(typeof(ManageData));

		DispMapData ();
	}

	void InitAndroidCall()
	{
		System.IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		System.IntPtr fid_Activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
		obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_Activity);

		cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");
	}
	void CallAdDisplay(int pos){
		// The method ID is looked up on every call. The call is made only when the current
		// activity is an instance of that class; otherwise nothing happens.
		System.IntPtr method_StartAd= AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
		{
			jvalue[] jval = new jvalue[1];
			jval[0].i = pos;
			AndroidJNI.CallVoidMethod(obj_Activity, method_StartAd, jval);
		}
	}

	void CallFullAd(){
		System.IntPtr method_adInterstitialInit= AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "adInterstitialInit", "()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
		{
			jvalue[] jval = new jvalue[1];
			AndroidJNI.CallVoidMethod(obj_Activity, method_adInterstitialInit, jval);
		}
	}
	
	void CallFreeFullAd(){
		System.IntPtr method_adInterstitialFree= AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "adInterstitialFree", "()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
		{
			jvalue[] jval = new jvalue[1];
			AndroidJNI.CallVoidMethod(obj_Activity, method_adInterstitialFree, jval);
		}
	}

	void CallAdClose(){
		System.IntPtr method_EndAd= AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
		{
			jvalue[] jval = new jvalue[1];
			AndroidJNI.CallVoidMethod(obj_Activity, method_EndAd, jval);
		}
	}
	void DispMapData()
	{
		string str = string.Empty;
		string strTotal = string.Empty;

		// D2 pads to two digits, so 7 stars becomes "07", and GNum1 shows nums3_0 while GNum2
		// shows nums3_7. A value of 100 or more gives three digits and needs a GNum3 object.
		str = string.Format ("{0:D2}",  gd.Map [gd.CurrentMap].StarGet);
		strTotal = string.Format ("{0:D2}",  gd.Map [gd.CurrentMap].StarTotal);


		//GNum
		for ( int i = 0; i < str.Length; i++ )
		{
			GameObject ob = GameObject.Find ("GNum" + (i + 1));
			exSprite sp = (exSprite)ob.GetComponent (typeof(exSprite));
			sp.SetSprite (sp.atlas, sp.atlas.GetIndexByName ("nums3_" + str.Substring(i,1)), false);
		}

		//TNum
		for ( int i = 0; i < strTotal.Length; i++ )
		{
			GameObject ob = GameObject.Find ("TNum" + (i + 1));
			exSprite sp = (exSprite)ob.GetComponent (typeof(exSprite));
			sp.SetSprite (sp.atlas, sp.atlas.GetIndexByName ("nums3_" + strTotal.Substring(i,1)), false);
		}
		//map
		GameObject mapOb = GameObject.Find ("map");
		exSprite mapSp = (exSprite)mapOb.GetComponent (typeof(exSprite));
		// Map sprites are numbered from 1, so CurrentMap 0 picks ms_level_map1.
		mapSp.SetSprite (mapSp.atlas, mapSp.atlas.GetIndexByName ("ms_level_map" + (gd.CurrentMap+1)), false);
	}



	// Update is called once per frame
	void Update () {
		// GetMouseButton is true on every frame the button is held, so MSG_CLICK1 repeats while
		// pressing. The release branch runs only on the frame the button is let go.
		if ( Input.GetMouseButton(0) )
		{
			Ray ray = camgo.camera.ScreenPointToRay(Input.mousePosition);
			// The mask 1<<8 limits hits to colliders on layer 8.
			Physics.Raycast(ray, out hitt, Mathf.Infinity, (1<<8) );
			
			if ( null != hitt.transform )
			{
				OnJointMes(hitt.transform.gameObject,(int)enMsg.MSG_CLICK1,hitt.point);
			}else{
				// A miss is still reported, with a null source, so listeners also hear presses
				// that hit nothing.
				OnJointMes(null,(int)enMsg.MSG_CLICK1,hitt.point);
			}
		}
		else if ( Input.GetMouseButtonUp(0) )
		{
			Ray ray = camgo.camera.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray, out hitt, Mathf.Infinity, (1<<8) );
			
			if ( null != hitt.transform )
			{
				// Message 100 is sent only when the release lands on a layer-8 collider.
				OnJointMes(hitt.transform.gameObject,100,hitt.point);
			}
		}
	}
	void OnDestroy()
	{
		CallFreeFullAd ();
		CallAdClose ();
	}
}
