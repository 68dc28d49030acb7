/*
 * Runs the dinosaur of a level: its animation state machine, the feeding score and the
 * end-of-level save into ManageData. DealCollider takes a zone object and a collider: the Open
 * zone opens the mouth, and the Eat zone scores a listed food or penalises anything else. Update
 * times out an open mouth, reacts to foods dropping below the Eat zone and removes objects that
 * leave the view. Once FoodList is empty and every body has settled, it stores score and stars and
 * fades to the level scene three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Dino : SuperObject 
{
	/// <summary>
	/// One food the dino may eat. State takes DinoFood values, and bNotify marks that this food has
	/// already triggered DISAPOINT, so the reaction fires once per food.
	/// </summary>
	[System.Serializable]
	public class FoodStruct
	{
		[SerializeField]
		public GameObject Food;
		[SerializeField]
		public int State;
		public bool bNotify;
	}
	/// <summary>
	/// Values double as indexes into StateList, so InitState must add the states in this order.
	/// </summary>
	public enum DState
	{
		STAND=0,
		DISAPOINT=1,
		DIZZY1=2,
		DIZZY2=3,
		EATTING=4,
		HAPPY=5,
		HAPPY2=6,
		OPENMOUTH=7,
		TAP=8,
		UNWELL=9
	}
	public List<FoodStruct>FoodList=new List<FoodStruct>();
	float cscreenw;
	float cscreenh;
	GameObject PhiGo;
	ManageData.LevlelData ld;
	SplashScreen sps;
	//Normal,Disapoint,Dizzy,EatFly ,Eat,Happy,Open,Tap,Unwell,
	int CurState;
	List<DinoState> StateList=new List<DinoState>();
	Sound sd;
	float Eaty;
	bool bOver=false;
	ManageData gd;
	
	int EatFood=200;
	int EatNFood=-100;
	float LongTime=120f;
	
	float SecScore=10f;
	
	float GameStartT=0f;
	float GameStartScore;
	float DeScore=0f;

	IntPtr obj_Activity;
	IntPtr cls_OurAppNameActivityClass;
	
	bool bDisplayAd=false;
	float EndStartTime;
	void Awake() 
	{
		// The thread is attached before any JNI lookup, and InitAndroidCall must fill the handles
		// before CallAdDisplay uses them.
		AndroidJNI.AttachCurrentThread();
		InitAndroidCall();
		CallAdDisplay(1);
	}
	 void InitAndroidCall()
{
	//初始化java静态引用
    IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
    IntPtr fid_activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
    obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_activity);
 
    //获得类的引用 OurAppNameActivityClass是自己缩写的类名
    cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");


}
	/// <summary>
	/// Looks up the Java method StartAd, which takes one int, and calls it with pos. The call
	/// happens only when the activity is an instance of the plugin class.
	/// </summary>
	public void CallAdDisplay(int pos)
	{	
    //获得方法的引用 名称和C#中定义的一致
    IntPtr method_StartAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");

    //判断对象是否为指定类型
    if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
    {
        jvalue[] jva = new jvalue[1];
        jva[0] = new jvalue();
		jva[0].i=pos;
        //调用java插件方法
        AndroidJNI.CallVoidMethod(obj_Activity, method_StartAd, jva);
    }
	
	}
	void CallAdClose()
	{
		IntPtr method_EndAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
    //判断对象是否为指定类型
    if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
    {
        jvalue[] jva = new jvalue[1];
        //调用java插件方法
        AndroidJNI.CallVoidMethod(obj_Activity, method_EndAd, jva);
    }
	}
    /// <summary>
    /// Sets the maximum score: the full 120-second time bonus plus every food eaten. With 3 foods:
    /// 120*10 + 3*200 = 1800. FoodList must already hold the level's foods when Start calls this.
    /// </summary>
    void InitGameScore()
	{
		
		GameStartT=Time.fixedTime;
		DeScore=0;
		GameStartScore=LongTime*SecScore+FoodList.Count*EatFood;
	}
	/// <summary>
	/// The score is the unspent time at 10 per second plus DeScore, but only while DeScore is
	/// positive. Eating 3 foods (600) and finishing at 30 seconds gives 90*10+600 = 1500. Eating
	/// only non-food gives 0.
	/// </summary>
	float GetScore()
	{
		if(DeScore>0)
		{
			if(LongTime-(Time.fixedTime-GameStartT)>0)
			{
				return ((LongTime-(Time.fixedTime-GameStartT))*SecScore+DeScore);
			}
			else
				return DeScore;
		}
		return 0;
	}
	void ScoreEatNFood(int count)
	{
		DeScore+=(EatNFood*count);
	}
	void ScoreEatFood(int count)
	{
		DeScore+=(EatFood*count);
	}
	/// <summary>
	/// Stars come from the score as a share of GameStartScore: 80% for 3, 60% for 2 and 50% for 1.
	/// With a maximum of 1800, a score of 1500 clears 1440 and earns 3 stars.
	/// </summary>
	int GameStar()
	{
		float cur=GetScore();
		if(cur>=GameStartScore*4.0f/5.0f)
			return 3;
		if(cur>=GameStartScore*3.0f/5.0f)
			return 2;
		if(cur>=GameStartScore*1.0f/2.0f)
			return 1;
		return 0;
	}
	bool isOVerByTime()
	{
		if(Time.fixedTime-GameStartT>=LongTime)
			return true;
		return false;
	}
	// Use this for initialization
	void Start () 
	{
		InitMes();
		InitGameScore();
		GameObject go=GameObject.Find("MapData");
		gd=(ManageData)go.GetComponent(typeof(ManageData));
		ld=gd.Map[gd.CurrentMap].LD[gd.CurrentLevel];
		
		go=GameObject.Find("Main Camera");
		Camera cm=(Camera)go.GetComponent(typeof(Camera));
		// The bound checks treat the view as 854 high and 854*aspect wide; an aspect of 1.5 gives
		// 1281.
		cscreenh=854f;
		cscreenw=854f*cm.aspect;
		sps=(SplashScreen)go.GetComponent(typeof(SplashScreen));
		go=GameObject.Find("Eat");
		Eaty=go.transform.position.y;
		PhiGo=GameObject.Find("PhiMan");
		go=GameObject.Find("ManSound");
		sd=(Sound)go.GetComponent(typeof(Sound));
		InitState();
	}
	/// <summary>
	/// Builds one DinoState per DState in enum order. STAND first waits for 3 to 7 plays, since
	/// Range(0,5) returns 0 to 4. SetState overwrites StartTime on entry.
	/// </summary>
	void InitState()
	{
		DinoState ds=new DinoState();
		ds.AnimalName="stand";ds.State=(int)DState.STAND;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=UnityEngine.Random.Range(0,5)+3;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="disapoint";ds.State=(int)DState.DISAPOINT;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=1;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="dizzy1";ds.State=(int)DState.DIZZY1;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=2;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="dizzy2";ds.State=(int)DState.DIZZY2;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=1;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="eating";ds.State=(int)DState.EATTING;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=1;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="happy";ds.State=(int)DState.HAPPY;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=1;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="happy2";ds.State=(int)DState.HAPPY2;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=1;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="openmouth";ds.State=(int)DState.OPENMOUTH;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=1;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="tap";ds.State=(int)DState.TAP;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=1;
		StateList.Add(ds);
		ds=new DinoState();
		ds.AnimalName="unwell";ds.State=(int)DState.UNWELL;ds.StartTime=Time.deltaTime;ds.PlayCount=0;ds.PlayMaxCount=1;
		StateList.Add(ds);
		
		SetState((int)DState.STAND);
	}
	public class DinoState
	{
		public int State;
		public string AnimalName;
		public float StartTime;
		public int PlayCount;
		public int PlayMaxCount;
	}
	/// <summary>
	/// Two-phase end check. The first call that finds FoodList empty and CheckMove true stores the
	/// results, sets bOver and returns false. Later calls return true once three seconds of
	/// fixedTime have passed.
	/// </summary>
	bool CheckGameOver()
	{
		if(!bOver)
		{
			if(FoodList.Count==0)
			{
				if(!CheckMove())
					return false;
				ld.CurrentScore=(int)GetScore();
				int star=GameStar();
				ld.CurrentStar=star;
				
				// Adds only a gain over the earlier best; a replay with fewer stars keeps the best.
				gd.Map[gd.CurrentMap].StarGet+=Mathf.Max(star-ld.Star,0);
				
				
				// Unlocks by the star total over maps 0 to 2. A total of 25 or more opens map 1,
				// and 55 or more examines only map 2. Each opens its first three levels while its
				// MapState is still 0.
				int allstar=gd.Map[0].StarGet+gd.Map[1].StarGet+gd.Map[2].StarGet;
				if(allstar>=55)
				{
					if(gd.Map[2].MapState==0)
					{
						gd.Map[2].MapState=1;
						gd.Map[2].LD[0].State=1;
						gd.Map[2].LD[1].State=1;
						gd.Map[2].LD[2].State=1;
					}
				}
				else if(allstar>=25)
				{
					if(gd.Map[1].MapState==0)
					{
						gd.Map[1].MapState=1;
						gd.Map[1].LD[0].State=1;
						gd.Map[1].LD[1].State=1;
						gd.Map[1].LD[2].State=1;
					}
				}
				// ld.Star must be raised after the StarGet gain above, which needs the old best.
				ld.Star=Mathf.Max(star,ld.Star);
			
				// Calls gd.UnlockLevel only for results of at least one star on level indexes up
				// to 10.
				if(star>0&&gd.CurrentLevel+1<12)
				{
					gd.UnlockLevel(gd.CurrentMap,gd.CurrentLevel);		
				}
				bOver=true;
		
				EndStartTime=Time.fixedTime;
				// An open mouth at the end turns happy; otherwise Update would switch it to
				// DISAPOINT after 5 seconds.
				if(CurState==(int)DState.OPENMOUTH)
						SetState((int)DState.HAPPY);
				return false;
				
			}
				
		}
		else
		{
			if(Time.fixedTime-EndStartTime>=3)
			
			{
				return true;
			}
		
		}
		return false;
		
	}
	/// <summary>
	/// Destroys the first PhiMan child beyond half the view plus 100 in x or y, at most one per
	/// frame. With a height of 854, the y limit is 527.
	/// </summary>
	void CheckOutBouand()
	{
		
		for(int i=0;i<PhiGo.transform.childCount;++i)
		{
			GameObject go=PhiGo.transform.GetChild(i).gameObject;
			if(go!=null)
			{
				if(Mathf.Abs(go.transform.position.x)>cscreenw/2+100
				   ||Mathf.Abs(go.transform.position.y)>cscreenh/2+100)
				{
					UnityEngine.Object.DestroyObject(go);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Returns true when no PhiMan child and no listed food moves faster than 0.5 along x or y;
	/// each of them needs a Rigidbody.
	/// </summary>
	bool CheckMove()
	{
		for(int i=0;i<PhiGo.transform.childCount;++i)
		{
			GameObject go=PhiGo.transform.GetChild(i).gameObject;
			if(go!=null)
			{
				if(Mathf.Abs(go.rigidbody.velocity.x)>0.5f||Mathf.Abs(go.rigidbody.velocity.y)>0.5f)
				{
					return false;
				}
			}
		}
		for(int i=0;i<FoodList.Count;++i)
		{
			GameObject go=FoodList[i].Food;
			if(Mathf.Abs(go.rigidbody.velocity.x)>0.5f||Mathf.Abs(go.rigidbody.velocity.y)>0.5f)
			{
				return false;
			}
		}
		return true;
		
	}
	/// <summary>
	/// Leaving DIZZY1 stops the looping DinoMf sound. The state value indexes StateList, and
	/// StartTime is set to now for the OPENMOUTH timeout. The clip of the same name restarts even
	/// if it is already playing.
	/// </summary>
	public void SetState(int state)
	{
		exSpriteAnimation ea=(exSpriteAnimation)GetComponent(typeof(exSpriteAnimation));
		if(CurState==(int)DState.DIZZY1)
		{
			if(state!=CurState)
			{
				if(sd.isPlaying("DinoMf"))
				{
				sd.StopPlay("DinoMf");
				}
			}
		}
		CurState=state;
		DinoState ds=StateList[CurState];
		ds.StartTime=Time.fixedTime;
		ea.Stop();
		ea.Play(ds.AnimalName);
	}
	
	/// <summary>
	/// Counts one play of the current state's clip; below PlayMaxCount the clip replays, otherwise
	/// the count resets and the state moves on. STAND goes to DIZZY1 or HAPPY2 at even odds with a
	/// new limit of 3 to 7. DIZZY1 goes to STAND or DIZZY2, EATTING goes to HAPPY, and the rest go
	/// to STAND.
	/// </summary>
	void AnimalOver()
	{
		DinoState ds=StateList[CurState];
		switch(CurState)
		{
		case (int)DState.STAND:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					ds.PlayMaxCount=UnityEngine.Random.Range(0,5)+3;
					if(UnityEngine.Random.Range(0,2)==0)
						SetState((int)DState.DIZZY1);
					else
						SetState((int)DState.HAPPY2);
				}
				else
				{
					SetState((int)DState.STAND);
				}
			}
			break;
		case (int)DState.DISAPOINT:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					SetState((int)DState.STAND);
				}
				else
				{
					SetState((int)DState.DISAPOINT);
				}
			}
			break;
		case (int)DState.DIZZY1:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					if(UnityEngine.Random.Range(0,2)==0)
						SetState((int)DState.STAND);
					else
						SetState((int)DState.DIZZY2);					
				}
				else
				{
					SetState((int)DState.DIZZY1);
				}
			}
			break;
		case (int)DState.DIZZY2:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					SetState((int)DState.STAND);
				}
				else
				{
					SetState((int)DState.DIZZY2);
				}
			}
			break;
		case (int)DState.EATTING:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					SetState((int)DState.HAPPY);
				}
				else
				{
					SetState((int)DState.EATTING);
				}
			}
			break;
		case (int)DState.HAPPY:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					SetState((int)DState.STAND);
				}
				else
				{
					SetState((int)DState.HAPPY);
				}
			}
			break;
		case (int)DState.HAPPY2:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					SetState((int)DState.STAND);
				}
				else
				{
					SetState((int)DState.HAPPY2);
				}
			}
			break;	
		case (int)DState.OPENMOUTH:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					// OPENMOUTH sets no new state, so the mouth stays open until a collider, a tap
					// or the 5-second timeout in Update changes it.
					ds.PlayCount=0;
				}
				else
				{
					SetState((int)DState.OPENMOUTH);
				}
			}
			break;	
		case (int)DState.TAP:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					SetState((int)DState.STAND);
				}
				else
				{
					SetState((int)DState.TAP);
				}
			}
			break;	
		case (int)DState.UNWELL:
			{
				ds.PlayCount+=1;
				if(ds.PlayCount>=ds.PlayMaxCount)
				{
					ds.PlayCount=0;
					SetState((int)DState.STAND);
				}
				else
				{
					SetState((int)DState.UNWELL);
				}
			}
			break;	
		}
	}
	/// <summary>
	/// Message 100 is the ID Click raises for a tapped object.
	/// </summary>
	public override void DealMessage100(Vector3 pos)
	{
		SetState((int)DState.TAP);
	}
	/// <summary>
	/// Reports whether the collision is with a listed food; with bremove it also takes that food
	/// out of FoodList and destroys it.
	/// </summary>
	public bool isFoodCollider(Collision obj,bool bremove)
	{
		for(int i=0;i<FoodList.Count;++i)
		{
			if(obj.gameObject==FoodList[i].Food)
			{
				if(bremove)
				{
					GameObject go=FoodList[i].Food;
					FoodList.RemoveAt(i);
					UnityEngine.Object.DestroyObject(go);
				}
				return true;
			}
		}
		return false;
	}
	public void DealCollider(GameObject Src,Collider obj)
	{
		if(Src.name=="Open")
		{
			SetState((int)DState.OPENMOUTH);
			
		}
		else if(Src.name=="Eat")
		{
			// A listed food scores 200 and starts EATTING. Any other object reaching the Eat zone
			// is destroyed, scores -100 and makes the dino UNWELL.
			bool bFood=false;
			for(int i=0;i<FoodList.Count;++i)
			{
				if(obj.gameObject==FoodList[i].Food)
				{
					FoodList[i].State=(int)DinoFood.DestroyStart;
					bFood=true;
					GameObject go=FoodList[i].Food;
					FoodList.RemoveAt(i);
					UnityEngine.Object.DestroyObject(go);
					ScoreEatFood(1);
					SetState((int)DState.EATTING);
				}
			}
			if(!bFood)
			{
				UnityEngine.Object.DestroyObject(obj.gameObject);
				SetState((int)DState.UNWELL);
				ScoreEatNFood(1);
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(CurState==(int)DState.OPENMOUTH)
		{
			
			DinoState ds=StateList[CurState];
			// A mouth open for more than 5 seconds of fixedTime turns to DISAPOINT.
			if(Time.fixedTime-ds.StartTime>5)
			{
				SetState((int)DState.DISAPOINT);	
			}
		}
		//check food out Bouands
	    if(FoodList.Count>0)
		{	
			for(int i=0;i<FoodList.Count;++i)
			{	
				GameObject go=FoodList[i].Food;
				if(!FoodList[i].bNotify)
				{
					if(go.transform.position.y<Eaty)
					{
						FoodList[i].State=(int)DinoFood.DisApoint;
						FoodList[i].bNotify=true;
						SetState((int)DState.DISAPOINT);
					}
				}
				// A food 31 units below the bottom edge, at -458 with a height of 854, is removed
				// from the list and destroyed.
				if(go.transform.position.y<(0.0f-cscreenh/2.0f-31.0f))
				{
					FoodList.RemoveAt(i);
					UnityEngine.Object.DestroyObject(go);
				}
			}
		}
		CheckOutBouand();
		 // From three seconds after the end, every frame stops the music and requests the fade to
		 // the level scene.
		 if(CheckGameOver())
		 {
			if(sd.isPlaying("DinoMf"))
			{
				sd.StopPlay("DinoMf");
			}
			sd.StopPlay("scebg");
		 	sps.levelToLoad="level";
		 	sps.StartFade();
		 }
	}
	/// <summary>
	/// Each of these methods plays one named clip through ManSound. DinoDizzy loops DinoMf, which
	/// DinoDizzyOver and SetState stop.
	/// </summary>
	void StartOpen()
	{
		sd.PlaySource("DinoOpen",false,(int)AudioType.SoundList);
	}
	void StartEat()
	{
		sd.PlaySource("starteat",false,(int)AudioType.SoundList);
	}
	void Eat1()
	{
		sd.PlaySource("eat1",false,(int)AudioType.SoundList);
	}
	void Eat2()
	{
		sd.PlaySource("eat2",false,(int)AudioType.SoundList);
	}
	void Eat3()
	{
		sd.PlaySource("eat3",false,(int)AudioType.SoundList);
	}
	void EatOver()
	{
		sd.PlaySource("EatOver",false,(int)AudioType.SoundList);
	}
	void DinoDizzy()
	{
		sd.PlaySource("DinoMf",true,(int)AudioType.SoundList);
	}
	void DinoDizzyOver()
	{
		sd.StopPlay("DinoMf");
	}
	void DinoUnwell()
	{
		sd.PlaySource("DinoDis",false,(int)AudioType.SoundList);
	}
	void DinoDis()
	{
		sd.PlaySource("DinoEatW",false,(int)AudioType.SoundList);
	}
	void DinoFat()
	{
		sd.PlaySource("fat",false,(int)AudioType.SoundList);
	}
	void DinoDizzy2()
	{
		sd.PlaySource("DinoDizzy2",false,(int)AudioType.SoundList);
	}
	void DinoTap()
	{
		sd.PlaySource("DinoTap",false,(int)AudioType.SoundList);
	}
	void DinoHappy2()
	{
		sd.PlaySource("happy2",false,(int)AudioType.SoundList);
	}
	void DinoHappy1()
	{
		sd.PlaySource("happy1",false,(int)AudioType.SoundList);
	}
	/// <summary>
	/// Saves ManageData, which holds this level's results, and calls the plugin's EndAd.
	/// </summary>
	void OnDestroy()
	{
		gd.SaveData();
		CallAdClose();
	}
}
