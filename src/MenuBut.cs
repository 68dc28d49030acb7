/*
 * Makes the attached sprite act as a button. Each frame it raycasts the mouse against layer 8,
 * shows downName while the pointer is held over this object and upName otherwise. A release over
 * the same object it was pressed on runs an action chosen by the object's name: MenuButton goes to
 * the level list, ReplayButton reloads the current scene and HintsButton starts the hint display.
 */
using UnityEngine;

public class MenuBut : MonoBehaviour {
	
	/// <summary>
	/// Sprite names in the exSprite atlas; an empty name turns that sprite change off.
	/// </summary>
	public string downName=string.Empty;
	public string upName=string.Empty;
	/// <summary>
	/// Records the object pressed on mouse down, so a release triggers an action only on that same
	/// object.
	/// </summary>
	public string clickname=string.Empty;
	private RaycastHit hitt=new RaycastHit();
	private Sound sd;
	// Use this for initialization
	void Start () {
		 GameObject go = GameObject.Find("ManSound");
        sd=(Sound)go.GetComponent(typeof(Sound));
	
	}
	
	// Update is called once per frame
	void Update () {
		// The down, up and held branches exclude each other in that order, so the held branch runs
		// only on frames after the press frame.
		if(Input.GetMouseButtonDown(0))
			{
	Camera camea= (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		if(camea!=null){
			Ray ray=camea.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
			if(null!=hitt.transform&&hitt.transform.gameObject==gameObject)
			{
				clickname=hitt.transform.gameObject.name;
				exSprite s = (exSprite)this.GetComponent(typeof(exSprite));
				if(downName.Length>0)
				{
				 int index = s.atlas.GetIndexByName(downName);
				if(index!=s.index)
					s.SetSprite(s.atlas,index,false);
				}
			}else{
				clickname=string.Empty;
				exSprite s = (exSprite)this.GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
				 int index = s.atlas.GetIndexByName(upName);
				if(index!=s.index)
					s.SetSprite(s.atlas,index,false);
				}
			}
		}
			}
			else if(Input.GetMouseButtonUp(0))
		{
		Camera camea= (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		if(camea!=null){
			Ray ray=camea.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
			if(null!=hitt.transform&&hitt.transform.gameObject==gameObject)
			{
				exSprite s = (exSprite)this.GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
				 int index = s.atlas.GetIndexByName(upName);
				if(index!=s.index)
					s.SetSprite(s.atlas,index,false);
				}
				// A release here after a press elsewhere (clickname empty or different) only
				// restores the up sprite.
				if(clickname!=hitt.transform.gameObject.name)
				return;
				
				if(hitt.transform.gameObject.name.IndexOf("MenuButton")>=0)
				{
					// Stops the "scebg" track before leaving for the level list.
					sd.StopPlay("scebg");
					sd.PlaySource("button",false,(int)AudioType.SoundList);
					Application.LoadLevel("smalllevel");
				}else if(hitt.transform.gameObject.name.IndexOf("ReplayButton")>=0){
					sd.PlaySource("button",false,(int)AudioType.SoundList);
					Application.LoadLevel(Application.loadedLevelName);
				}else if(hitt.transform.gameObject.name.IndexOf("HintsButton")>=0)
				{
					
					// Unlike the other two actions, the hints action plays no button sound.
					GameObject go=GameObject.Find("Hint");
					HintMan h=(HintMan)go.GetComponent(typeof(HintMan));
					h.StartDisplay();
				}
			}
			else{
				
				exSprite s = (exSprite)this.GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
				 int index = s.atlas.GetIndexByName(upName);
				if(index!=s.index)
					s.SetSprite(s.atlas,index,false);
				}
			}
		}
			}
			else if(Input.GetMouseButton(0)){
					Camera camea= (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		if(camea!=null){
			Ray ray=camea.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
			if(null!=hitt.transform&&hitt.transform.gameObject==gameObject)
			{
				exSprite s = (exSprite)this.GetComponent(typeof(exSprite));
				if(downName.Length>0)
				{
				 int index = s.atlas.GetIndexByName(downName);
				if(index!=s.index)
					s.SetSprite(s.atlas,index,false);
				}
			}else{
				exSprite s = (exSprite)this.GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
				 int index = s.atlas.GetIndexByName(upName);
				if(index!=s.index)
					s.SetSprite(s.atlas,index,false);
				}
			}
		}
			}
	}
}
