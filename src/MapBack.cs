/*
 * Drives the back button's pressed and released sprites on the map screen by listening to
 * ManageMap's JointMes broadcasts, and starts the looping "start" music if it is not already
 * playing.
 */
using UnityEngine;

public class MapBack : MonoBehaviour {
	private SplashScreen sps;
	private Sound sd;
	// Use this for initialization
	void Start () {
		GameObject go = GameObject.Find("ManageMap");
        ManageMap m=(ManageMap)go.GetComponent(typeof(ManageMap));
        m.JointMes+=new ManageMap.JointMessageObj(JointMessage);
		
		go = GameObject.Find("Main Camera");
		sps=(SplashScreen)go.GetComponent(typeof(SplashScreen));
		go = GameObject.Find("ManSound");
        sd=(Sound)go.GetComponent(typeof(Sound));
		// The isPlaying check keeps the track from restarting if it is already playing.
		if(!sd.isPlaying("start"))
		sd.PlaySource("start",true,2);
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A press message shows the down sprite only when this object is under the pointer, and the
	/// button sound plays once, on that change. A press elsewhere or any release (2) restores the
	/// up sprite. Comparing s.index first matters because presses arrive every frame the button is
	/// held.
	/// </summary>
	public void JointMessage(GameObject src,int Mesid,Vector3 pos)
	{
		if(Mesid==(int)enMsg.MSG_CLICK1)
		{
			if(src==gameObject)
			{
			exSprite s = (exSprite)this.gameObject.GetComponent(typeof(exSprite));
			int index = s.atlas.GetIndexByName("ms_btn_back_down");
			if(s.index!=index)
			{
					sd.PlaySource("button",false,(int)AudioType.SoundList);
				s.SetSprite(s.atlas ,index,false);
			}
			}else{
				exSprite s = (exSprite)this.gameObject.GetComponent(typeof(exSprite));
			int index = s.atlas.GetIndexByName("ms_btn_back_up");
			if(s.index!=index)
			{
				s.SetSprite(s.atlas ,index,false);
			}	
			}
		}else if(Mesid==2)
		{
			exSprite s = (exSprite)this.gameObject.GetComponent(typeof(exSprite));
			int index = s.atlas.GetIndexByName("ms_btn_back_up");
			if(s.index!=index)
			{
				s.SetSprite(s.atlas ,index,false);
			}	
		}
	}
}
