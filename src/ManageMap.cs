/*
 * Runs the map-selection screen. It reads progress from the persistent MapData object, places a
 * sliding strip of map panels at the current map, and shows locked artwork for maps that are not
 * open. Presses and releases are raycast against layer 8 and broadcast through the JointMes event
 * as MSG_CLICK1 while held and 2 on release; a release on a map panel or the back button loads
 * another scene. Touch drags move the strip, and after the finger lifts a small state machine
 * animates it to a neighbouring panel. Ads open through JNI in Awake and close on destroy, when
 * progress is also saved.
 */
using UnityEngine;

public class ManageMap : MonoBehaviour {

	 /// <summary>
	 /// Listeners such as MapBack receive the object under the pointer or null, a message ID and
	 /// the hit point.
	 /// </summary>
	 public delegate void JointMessageObj(GameObject Src,int MessageID,Vector3 pos);
    public event JointMessageObj	JointMes;
    public void OnJointMes(GameObject Src,int MessageID,Vector3 pos)
    {
          if(JointMes!=null)JointMes(Src,MessageID,pos);
    }
	private ManageData md;
	private GameObject mpob;
	/// <summary>
	/// Speed, in world units per second, at which the strip animates toward DestPosx.
	/// </summary>
	private int Shudu=1000;
	/// <summary>
	/// Spacing between adjacent map panels; map n rests at x = -n*Dis, so map 2 sits at -760.
	/// </summary>
	private int Dis=380;
	private float StartPosx;
	private int state;//0 无运动 2 向右运动 3 向左运动
	private float DestPosx;

	private ManageData gd;
	private RaycastHit hitt=new RaycastHit();
	private GameObject Carmera;
	/// <summary>
	/// Set once a touch drag starts. While it is set, mouse releases do not select anything; it
	/// clears when the snap animation finishes.
	/// </summary>
	private bool bMove=false;
	public Texture LockSel2;
	public Texture LockSel3;
	private Sound sd;
	
	
//Android接口定义
  private System.IntPtr obj_Activity;
  private System.IntPtr cls_OurAppNameActivityClass;
	
	/// <summary>
	/// The JNI handles must be cached before CallAdDisplay, which uses them.
	/// </summary>
	void Awake(){
		    AndroidJNI.AttachCurrentThread();
			InitAndroidCall();
			CallAdDisplay(2);
	}
	// Use this for initialization
	void Start () {
		GameObject go = GameObject.Find("MapData");
        gd=(ManageData)go.GetComponent(typeof(ManageData));
		
		mpob=GameObject.Find("ManageMap");
		
		go = GameObject.Find("ManSound");
        sd=(Sound)go.GetComponent(typeof(Sound));
						
		// A map in state 1 becomes the current map so the screen opens on it; maps 1 and 2 are
		// checked in order, so map 2 wins if both match.
		if(gd.CurrentMap>2)gd.CurrentMap=0;
		for(int i=1;i<3;i++)
		if(gd.Map[i].MapState==1)
			{
			gd.CurrentMap=i;
			gd.CurrentLevel=0;
			}
		// Shifts the strip so the current map sits at x 0; StartPosx records this resting position
		// for the drag logic.
		mpob.transform.position=new Vector3(0-gd.CurrentMap*Dis,mpob.transform.position.y,mpob.transform.position.z);
		StartPosx=0-gd.CurrentMap*Dis;
		state=0;
		Carmera=GameObject.Find("Main Camera");
		DisplayMap();
	}
	
	
	/// <summary>
	/// Caches the current activity and the game's activity class; both CallAdDisplay and
	/// CallAdClose need them.
	/// </summary>
	private void InitAndroidCall()
    {
        //获取Unity主activity
        System.IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        System.IntPtr fid_Activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
        obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_Activity);
        cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");
    }

    // 调用广告视图
    private void CallAdDisplay(int pos)
    {
        System.IntPtr method_StartAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
        // StartAd is called only when the running activity is an instance of that class; otherwise
        // the ad call is skipped.
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jArgs = new jvalue[1];
            jArgs[0].i =pos;
            AndroidJNI.CallVoidMethod(obj_Activity, method_StartAd, jArgs);
        }
    }

    //关闭广告视图
    private void CallAdClose()
    {
        System.IntPtr method_EndAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jArgs = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, method_EndAd, jArgs);
        }
    }
	
	/// <summary>
	/// For maps 1 and 2, state 0 or 1 swaps in the locked selection texture, and any higher state
	/// hides the matching lock object instead. Map 0 is never shown as locked.
	/// </summary>
	private void DisplayMap()
	{
		
		
		if(gd.Map[1].MapState==0||gd.Map[1].MapState==1)
		{
			GameObject g = GameObject.Find("MapSel2") ;
			g.renderer.materials[0].mainTexture=LockSel2;	
		}
		else
		{
			GameObject g = GameObject.Find("Lock2") ;
			g.active=false;
		}
		if(gd.Map[2].MapState==0||gd.Map[2].MapState==1)
		{
			GameObject g = GameObject.Find("MapSel3") ;
			g.renderer.materials[0].mainTexture=LockSel3;	
		}
		else
		{
			GameObject g = GameObject.Find("Lock3");
			g.active=false;
		}
	
	}
	private void DealMouseDown(){
		Ray ray=Carmera.camera.ScreenPointToRay(Input.mousePosition);
		// Only colliders on layer 8 count; on a miss hitt.transform is null and listeners receive
		// null.
		Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
		if(null!=hitt.transform)
		{
			GameObject go=hitt.transform.gameObject;
			OnJointMes(go,(int)enMsg.MSG_CLICK1,hitt.point);
		}
		else
		OnJointMes(null,(int)enMsg.MSG_CLICK1,hitt.point);
	}
	private void DealMouseUp()
	{
		
		Ray ray=Carmera.camera.ScreenPointToRay(Input.mousePosition);
        Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
        if(null!=hitt.transform)
        {
		// Map 0 is always selectable, while maps 1 and 2 need a state above 1; each sets
		// CurrentLevel to 1 before loading the level list scene.
		if(hitt.transform.gameObject.name=="MapSel1")
		{
			gd.CurrentMap=0;
			gd.CurrentLevel=1;
			Application.LoadLevel("smalllevel");
		}else if(hitt.transform.gameObject.name=="MapSel2")
		{
			if(gd.Map[1].MapState>1)
			{
			gd.CurrentMap=1;
			gd.CurrentLevel=1;
			Application.LoadLevel("smalllevel");
			}
		}else if(hitt.transform.gameObject.name=="MapSel3")
		{
			if(gd.Map[2].MapState>1)
			{
				gd.CurrentMap=2;
				gd.CurrentLevel=1;
				Application.LoadLevel("smalllevel");
			}
		}else if(hitt.transform.gameObject.name=="back")
		{
			exSprite s = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
			s.SetSprite(s.atlas ,s.atlas.GetIndexByName("ms_btn_back_down"),false);
			Application.LoadLevel("start");
		}
		// The release is broadcast as message 2 even after a scene load is requested, so listeners
		// can reset their pressed sprites.
		OnJointMes(hitt.transform.gameObject,2,hitt.point);
		}
		else
		OnJointMes(null,2,hitt.point);
		
	}
	// Update is called once per frame
	void Update () {
		
		// Input is ignored while map 1 or 2 is in state 1; map 0 in state 1 makes GetUnlockMap
		// return 0, which does not block.
		if(GetUnlockMap()>0)
			return;
		if(Input.GetMouseButton(0)){
			DealMouseDown();
		}else if(!bMove&&Input.GetMouseButtonUp(0))
		{
			DealMouseUp();
		}		

		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				if(!bMove){
				// A first move of under 5 pixels horizontally counts as a press, not the start of
				// a drag.
				if(Mathf.Abs(Input.GetTouch(0).deltaPosition.x)<5){
					DealMouseDown();
					return;
					}
				}
				bMove=true;
				state=3;
				// At StartPosx 0 only leftward drags move the strip, and at -3*Dis only rightward
				// ones; a drag the other way sets state back to 0. Between those two, any drag
				// moves it.
				if(StartPosx==0)
				{
					if(Input.GetTouch(0).deltaPosition.x<0)
					{
						mpob.transform.Translate( Input.GetTouch(0).deltaPosition.x, 0f, 0f);
					}else{
						state=0;
					}
				}
				else if(StartPosx==0-Dis*3)
				{
					if(Input.GetTouch(0).deltaPosition.x>0){
					mpob.transform.Translate( Input.GetTouch(0).deltaPosition.x, 0f, 0f);
					}else{
						state=0;
					}
					
				}else if(StartPosx<0&&StartPosx>0-Dis*3)
				{
					
					mpob.transform.Translate(Input.GetTouch(0).deltaPosition.x, 0f, 0f);
				}	
		
			}else if(Input.GetTouch(0).phase==TouchPhase.Ended)
			{
				if(!bMove)
				{
					DealMouseUp();
					return;
				}
				OnJointMes(null,2,hitt.point);
				// On lift the target is always one panel in the drag direction, and the state
				// picks which way to travel. Example: with StartPosx 0, a release at -100 sets
				// state 3 (left) toward -380, and a release at -450 sets state 2 (right) back to
				// -380.
				if(mpob.transform.position.x<StartPosx)
				{
					if(mpob.transform.position.x>=StartPosx-Dis)
					{
						state=3;
						DestPosx=StartPosx-Dis;
					}else if(mpob.transform.position.x<StartPosx-Dis)
					{
						state=2;
						DestPosx=StartPosx-Dis;
					}
					
				}else if(mpob.transform.position.x>StartPosx)
				{
					if(mpob.transform.position.x<=StartPosx+Dis)
					{
						state=2;
						DestPosx=StartPosx+Dis;	
					}else if(mpob.transform.position.x>StartPosx+Dis)
					{
						state=3;
						DestPosx=StartPosx+Dis;	
					}
					
				}else{
					state=0;
					bMove=false;
				}
			}
		}
		else{
			// With no touch, the snap runs each frame at Shudu units per second and clamps to
			// DestPosx on arrival, which becomes the new StartPosx.
			if(state==2)
			{
				mpob.transform.Translate( Shudu*Time.deltaTime, 0f, 0f);
				if(mpob.transform.position.x>=DestPosx)
				{
					mpob.transform.position=new Vector3(DestPosx,mpob.transform.position.y,mpob.transform.position.z);
					StartPosx=DestPosx;
					state=0;
					bMove=false;
				}
			}else if(state==3)
			{
				mpob.transform.Translate( -Shudu*Time.deltaTime, 0f, 0f);
				if(mpob.transform.position.x<=DestPosx)
				{
					mpob.transform.position=new Vector3(DestPosx,mpob.transform.position.y,mpob.transform.position.z);
					StartPosx=DestPosx;
					state=0;
					bMove=false;
				}
			}
		}
	}
	
	//retrun -1 表示都不存在  >=0 表示第几个
	 private int GetUnlockMap(){
	for(int i=0;i<3;i++)
	{
		if(gd.Map[i].MapState==1)
		return i;
	}
		return-1;
		
	}
	
	void OnDestroy()
		{
			// Saves progress and closes the ad whenever the map scene is destroyed.
			gd.SaveData();
			CallAdClose();
		}
}
