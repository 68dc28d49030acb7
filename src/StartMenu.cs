using UnityEngine;

/// <summary>
/// Start menu input on the camera: broadcasts presses and releases to the menu buttons and acts on
/// the released one: play, music, sound or the next food.
/// </summary>
public class StartMenu : MonoBehaviour {
	
	public delegate void MouseDownObj(GameObject Src,int MessageID,Vector3 pos);
	public event MouseDownObj MouseMes;
	
	RaycastHit hitt=new RaycastHit();
	SplashScreen sps;
	ManageData gd;
	Sound sd;
	
	public void OnMouseMes(GameObject Src,int MessageID,Vector3 pos)
	{
		if(MouseMes!=null)
			MouseMes(Src,MessageID,pos);
	}
	
	// Use this for initialization
	void Start () {
		sps=(SplashScreen)GetComponent(typeof(SplashScreen));
		GameObject go=GameObject.Find("MapData");
		gd=(ManageData)go.GetComponent(typeof(ManageData));
		go=GameObject.Find("ManSound");
		sd=(Sound)go.GetComponent(typeof(Sound));
		if(!sd.isPlaying("start"))
			sd.PlaySource("start",true,2);
		ShowFood();
		ShowToggles();
	}
	
	/// <summary>
	/// Shows the music and sound buttons as their release does: NormalName when on, ClickName when off.
	/// </summary>
	void ShowToggles()
	{
		GameObject go=GameObject.Find("ButtonMusic");
		BottonMusic bm=(BottonMusic)go.GetComponent(typeof(BottonMusic));
		exSprite sp=(exSprite)go.GetComponent(typeof(exSprite));
		sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(gd.EnableMusic==1?bm.NormalName:bm.ClickName), false);
		go=GameObject.Find("ButtonSound");
		ButtonSound bs=(ButtonSound)go.GetComponent(typeof(ButtonSound));
		sp=(exSprite)go.GetComponent(typeof(exSprite));
		sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(gd.EnableSound==1?bs.NormalName:bs.ClickName), false);
	}
	
	void ShowFood()
	{
		GameObject go=GameObject.Find("FoodAnim");
		exSprite sp=(exSprite)go.GetComponent(typeof(exSprite));
		sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName("food"+gd.FoodType), false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0))
		{
			Ray ray=camera.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
			if(null!=hitt.transform)
				OnMouseMes(hitt.transform.gameObject,1,hitt.point);
			else
				OnMouseMes(null,1,hitt.point);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Ray ray=camera.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
			if(null!=hitt.transform)
			{
				string name=hitt.transform.gameObject.name;
				if(name=="ButtonPlay")
				{
					sps.levelToLoad="biglevel";
					sps.StartFade();
				}
				else if(name=="ButtonMusic")
				{
					gd.EnableMusic=1-gd.EnableMusic;
					if(gd.EnableMusic==1)
						sd.PlaySource("start",true,2);
					else
						sd.StopPlay("start");
				}
				else if(name=="ButtonSound")
				{
					gd.EnableSound=1-gd.EnableSound;
				}
				else if(name=="FoodAnim")
				{
					// Moves to the next food the atlas holds, back to the first after the last.
					exSprite sp=(exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
					gd.FoodType++;
					if(sp.atlas.GetIndexByName("food"+gd.FoodType)<0)
						gd.FoodType=1;
					ShowFood();
				}
			}
			// The flip above comes first, so the buttons' release shows the new setting.
			OnMouseMes(null,2,hitt.point);
		}
	}
}
