/*
 * Runs level-scene input. Start shows the level and map numbers with digit sprites, starts the
 * looping scebg music if ManSound is not already playing it, and may spawn the two leaf particle
 * emitters. Each left click either dismisses the hint or raycasts from this object's camera, then
 * raises JointMes with ID 100 for the object that was hit.
 */
using UnityEngine;
using System;

public class Click : MonoBehaviour 
{
	public GameObject Leaf1;
	public GameObject Leaf2;
	public int SceneType;
	
	public string startlevel="sce1";
	public string nextlevel="sce1";
	
    public string stringToEdit = string.Empty;
	RaycastHit hitt=new RaycastHit();
	SplashScreen sps;
	ManageData gd;
	Sound sd;
	HintMan Hm;
	public delegate void JointMessageObj(GameObject Src,int MessageID,Vector3 pos);
	public event JointMessageObj JointMes;
	public void OnJointMes(GameObject Src,int MessageID,Vector3 pos)
	{
		if(JointMes!=null)
			   JointMes(Src,MessageID,pos);
			
	}
	void Start () 
	{
		 sps=(SplashScreen)GetComponent(typeof(SplashScreen));
		 GameObject go=GameObject.Find("MapData");
		gd=null;
		if(go!=null)
		{
		gd=(ManageData)go.GetComponent(typeof(ManageData));
		// D2 pads to two digits, so CurrentLevel 4 gives "05": Num1 shows nums3_0 and Num2 shows
		// nums3_5, and MNum shows CurrentMap+1.
		string str=string.Format("{0:D2}",gd.CurrentLevel+1);
		
		for(int i=0;i<str.Length;++i)
		 {
			go=GameObject.Find("Num"+(i+1));
			exSprite sp=(exSprite)go.GetComponent(typeof(exSprite));
			sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName("nums3_"+str.Substring(i,1)), false);
		
		 }
		go=GameObject.Find("MNum");
		exSprite sp1=(exSprite)go.GetComponent(typeof(exSprite));
		sp1.SetSprite(sp1.atlas, sp1.atlas.GetIndexByName("nums3_"+(gd.CurrentMap+1)), false);
		}
		else
		{
		     print("Can't Find MapData" +Time.deltaTime);
		}
		go=GameObject.Find("Hint");
		Hm=(HintMan)go.GetComponent(typeof(HintMan));
		
		go=GameObject.Find("ManSound");
		sd=(Sound)go.GetComponent(typeof(Sound));
		// A replay reloads the level while the kept ManSound still loops the music.
		if(!sd.isPlaying("scebg"))
			sd.PlaySource("scebg",true,2);
		StartLeaf();
	}
	public void StartLeaf()
	{
		// Range(0,5) returns 0 to 4, so both leaf emitters spawn with a 2 in 5 chance.
		if(UnityEngine.Random.Range(0,5)<2)
		{
		GameObject go=Instantiate(Leaf1) as GameObject;
		go.transform.position=new Vector3(0f,450f,798f);
		ParticleEmitter pe=(ParticleEmitter)go.GetComponent(typeof(ParticleEmitter));
		pe.minEmission=0.1f;
		pe.maxEmission=0.1f;
		go=Instantiate(Leaf2) as GameObject;
		go.transform.position=new Vector3(0f,450f,798f);
		pe=(ParticleEmitter)go.GetComponent(typeof(ParticleEmitter));
		pe.minEmission=0.1f;
		pe.maxEmission=0.1f;
		}
	}
	
	void Update ()
	{
		// Retries finding MapData every frame until found, then shows the level as Start does.
		if(gd==null)
	   {
		 GameObject go=GameObject.Find("MapData");
		 gd=null;
		 if(go!=null)
		{
		 gd=(ManageData)go.GetComponent(typeof(ManageData));
		 string str=string.Format("{0:D2}",gd.CurrentLevel+1);
		
		
		go=GameObject.Find("Num1");
			exSprite sp=(exSprite)go.GetComponent(typeof(exSprite));
			sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName("nums3_"+str.Substring(0,1)), false);
		if(str.Length>=2)
		{		
			go=GameObject.Find("Num2");
			exSprite sp1=(exSprite)go.GetComponent(typeof(exSprite));
			sp1.SetSprite(sp1.atlas, sp1.atlas.GetIndexByName("nums3_"+str.Substring(1,1)), false);
		}
		}
		else
		{
		     print("Can't Find MapData" +Time.deltaTime);
		}
	  }
		if(Input.GetMouseButtonDown(0))
		{
			// While Hm.StepCur is above -2, a click only calls StopDisplay and is used up without
			// a raycast.
			if(Hm.StepCur>-2)
			 {
				Hm.StopDisplay();
				return ;
			 }
			Ray ray=camera.ScreenPointToRay(Input.mousePosition);
			
			Physics.Raycast(ray,out hitt, Mathf.Infinity ,256);
			if(null!=hitt.transform)
			{
				// Clicks on these three buttons raise no joint message. Any other hit stops the
				// hint, plays TapGrass and sends message 100 with the world hit point.
				if(hitt.transform.gameObject.name!="MenuButton"&&hitt.transform.gameObject.name!="ReplayButton"
					&&hitt.transform.gameObject.name!="HintsButton")
				{
				Hm.StopDisplay();
				sd.PlaySource("TapGrass",false,(int)AudioType.SoundList);
				OnJointMes(hitt.transform.gameObject,100,hitt.point);
				}
			}
		}
	}
   public int IsNumeric(string str)
   {
		// Returns the parsed value for an optional minus sign followed by digits, else -1; the
		// initial -2 is always replaced. "-12" gives -12, and "1a" or null gives -1. Input "-1"
		// returns the same value as a failure, and a digit string beyond int range makes int.Parse
		// throw.
		int id=-2;
		if(str!=null&&System.Text.RegularExpressions.Regex.IsMatch(str,@"^-?\d+$"))
		{
		 	id=int.Parse(str);    
		}
		else
		{
		 id=-1;
		}
		return id;
   }
	void OnGUI () 
	{
	}
}
