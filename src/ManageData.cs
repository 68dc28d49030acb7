/*
 * Holds saved progress for three maps of twelve levels each, plus the music, sound, food-type and
 * rating settings, and stores it all in PlayerPrefs under keys built from a common prefix, the map
 * index and the level index. Start loads the data, or seeds defaults and saves them when the
 * marker key is missing, and keeps the object alive across scene loads. SaveData writes everything
 * back and runs again on destroy. Scripts in other scenes read and change the public Map array and
 * the current map and level directly, then call SaveData or UnlockLevel.
 */
using UnityEngine;
using System;

public class ManageData : MonoBehaviour {
	
	 public int CurrentMap;
	 public int CurrentLevel;
	 public int RateCount=0;
		public int bRate=0;
	  /// <summary>
	  /// Sized for exactly three maps; InitData replaces each element, and every loop here indexes
	  /// 0 to 2.
	  /// </summary>
	  public MapData[] Map=new MapData[3];
	  /// <summary>
	  /// After a load this holds the stored value, which SaveData writes as the sum of all levels'
	  /// Star values, not this maximum.
	  /// </summary>
	  public int TotalStar=108;
	  public int EnableMusic=1;
	  public int EnableSound=1;
	  public int FoodType=1;
	
	 public int frameFreq = 30;//控制每隔30帧时强制清空一下没用到的内存对象
	
		void Awake()
    {
       
    }
    void Start()
    {
        InitData();
 		// Keeps this object across scene loads, so the progress loaded here stays available to
 		// scripts in later scenes.
 		DontDestroyOnLoad(this);
		if(CurrentMap>=3)
		CurrentMap=0;
		
    }
	
	private void InitData()
	{
		
		 Map[0]=new MapData();
		Map[1]=new MapData();
		Map[2]=new MapData();
		// SaveData always writes this marker key, so its presence means a full save exists;
		// otherwise defaults are seeded.
		if(PlayerPrefs.HasKey("DinoMapData")){
		
		for(int i=0;i<3;i++)
		{
			Map[i].MapType=PlayerPrefs.GetInt("DinoMapData_"+i+"_MapType") ;
			Map[i].StarTotal=PlayerPrefs.GetInt("DinoMapData_"+i+"_StarTotal");
			Map[i].StarGet=PlayerPrefs.GetInt("DinoMapData_"+i+"_StarGet");
			Map[i].MapState=PlayerPrefs.GetInt("DinoMapData_"+i+"_MapState");
				// Each map has exactly twelve levels, matching the array that MapData's
				// constructor allocates.
				for(int j=0;j<12;j++){
					Map[i].LD[j].Type=PlayerPrefs.GetInt("DinoMapData_"+i+"_LD_"+j+"_Type") ;
					Map[i].LD[j].Star=PlayerPrefs.GetInt("DinoMapData_"+i+"_LD_"+j+"_Star") ;
					Map[i].LD[j].BestScore=PlayerPrefs.GetInt("DinoMapData_"+i+"_LD_"+j+"_BestScore") ;
					Map[i].LD[j].State=PlayerPrefs.GetInt("DinoMapData_"+i+"_LD_"+j+"_State") ;
					Map[i].LD[j].LevelName=PlayerPrefs.GetString("DinoMapData_"+i+"_LD_"+j+"_LevelName") ;
				}
		}
		CurrentMap=PlayerPrefs.GetInt("DinoMapData_CurrentMap") ;
			// On load only the current map is range-checked; a stored -1 or 5 becomes 0.
			if(CurrentMap<0||CurrentMap>2)	CurrentMap=0;
			CurrentLevel=PlayerPrefs.GetInt("DinoMapData_CurrentLevel") ;
			TotalStar=PlayerPrefs.GetInt("DinoMapData_TotalStar") ;
			EnableMusic=PlayerPrefs.GetInt("DinoMapData_EnableMusic") ;
			EnableSound=PlayerPrefs.GetInt("DinoMapData_EnableSound") ;
			// These three keys fall back to explicit defaults of 1, 0 and 0; the other fields fall
			// back to PlayerPrefs' defaults of 0 or an empty string.
			FoodType=PlayerPrefs.GetInt("DinoMapData_FoodType",1) ;
			RateCount=PlayerPrefs.GetInt("DinoMapData_RateCount",0) ;
			bRate=PlayerPrefs.GetInt("DinoMapData_bRate",0) ;
		}else{
			print("Go To NoKey");
			for(int i=0;i<3;i++)
		{
			Map[i].MapType=i;
			Map[i].StarTotal=36;
			Map[i].StarGet=0;
			// Only map 0 starts in state 2, which ManageMap treats as selectable; maps 1 and 2
			// start at 0 and show as locked.
			if(i==0)
				Map[i].MapState=2;
			else
			Map[i].MapState=0;
				for(int j=0;j<12;j++){
					// Level names run from sce1 to sce36 across the maps: map 1, level 2 gives
					// 1*12+2+1 = 15, so sce15.
					int index=i*12+j+1;
					Map[i].LD[j].LevelName="sce"+index;
					Map[i].LD[j].Type=i;
					Map[i].LD[j].BestScore=0;
					Map[i].LD[j].Star=0;
					if(i==0){
						// Only the first three levels of map 0 start open (State 1).
						if(j==0||j==1||j==2){
							Map[i].LD[j].State=1;	
						}else{
							Map[i].LD[j].State=0;
						}
					}else{
						Map[i].LD[j].State=0;
					}
				}
		}
			// Writes the seeded defaults at once, so the marker key exists on the next launch.
			SaveData();
		}
	}
	
	// Update is called once per frame
	void Update () {
		  // frameFreq is the modulus, so it must not be zero; with 30, frames 30, 60, 90 and so on
		  // run a collection.
		  if (Time.frameCount % frameFreq == 0){
            GC.Collect();
        }
	}
	
	void OnDestroy()
		{
			SaveData();
		}
	
	 public void SaveData(){
		// This local total is rebuilt from the level stars and shadows the field of the same name.
		int TotalStar=0;
		PlayerPrefs.SetInt("DinoMapData",1) ;
		for(int i=0;i<3;i++)
		{
			// StarGet is derived, not copied: levels holding 3, 2 and 0 stars store 5 for the map
			// and add 5 to the total. Only the stored value changes; Map[i].StarGet in memory is
			// not assigned here.
			int starget=0;
			PlayerPrefs.SetInt("DinoMapData_"+i+"_MapType",Map[i].MapType ) ;
			PlayerPrefs.SetInt("DinoMapData_"+i+"_StarTotal",Map[i].StarTotal) ;
			PlayerPrefs.SetInt("DinoMapData_"+i+"_MapState",Map[i].MapState) ;
				for(int j=0;j<12;j++){
					starget+=Map[i].LD[j].Star ;
					PlayerPrefs.SetInt("DinoMapData_"+i+"_LD_"+j+"_Type",Map[i].LD[j].Type) ;
					PlayerPrefs.SetInt("DinoMapData_"+i+"_LD_"+j+"_Star",Map[i].LD[j].Star) ;
					PlayerPrefs.SetInt("DinoMapData_"+i+"_LD_"+j+"_BestScore",Map[i].LD[j].BestScore) ;
					PlayerPrefs.SetInt("DinoMapData_"+i+"_LD_"+j+"_State",Map[i].LD[j].State) ;
					PlayerPrefs.SetString("DinoMapData_"+i+"_LD_"+j+"_LevelName",Map[i].LD[j].LevelName) ;
			}
			TotalStar+=starget;
			PlayerPrefs.SetInt("DinoMapData_"+i+"_StarGet",starget);
		}
		if(CurrentMap>=3)
		CurrentMap=0;
		PlayerPrefs.SetInt("DinoMapData_CurrentMap",CurrentMap) ;
		PlayerPrefs.SetInt("DinoMapData_CurrentLevel",CurrentLevel) ;
		PlayerPrefs.SetInt("DinoMapData_TotalStar",TotalStar) ;
		PlayerPrefs.SetInt("DinoMapData_EnableMusic",EnableMusic) ;
		PlayerPrefs.SetInt("DinoMapData_EnableSound",EnableSound) ;
		PlayerPrefs.SetInt("DinoMapData_FoodType",FoodType) ;
		PlayerPrefs.SetInt("DinoMapData_RateCount",RateCount) ;
		PlayerPrefs.SetInt("DinoMapData_bRate",bRate) ;
		
				
	}
	
	 /// <summary>
	 /// Keeps up to three open but starless levels on a map. It counts levels with State 1 and Star
	 /// 0, then opens closed levels from index onward until that count would reach three. Example:
	 /// two such levels leave CountCha at 1, so only the first closed level at or after index
	 /// opens. A mapindex of 3 or more does nothing, and an index of 12 opens nothing.
	 /// </summary>
	 public  void UnlockLevel(int mapindex,int index)
	{
		int StarlessCount=0;
		if(mapindex<3){
			for(int i=0;i<12;i++)
			{
				if(Map[mapindex].LD[i].State==1){
					if(Map[mapindex].LD[i].Star==0)
					StarlessCount++;
				}
			}	
		int CountCha=3-StarlessCount;
		if(CountCha>0){
			for(int i=index;i<12;i++)
			{
				if(Map[mapindex].LD[i].State==0){
					Map[mapindex].LD[i].State=1;
					CountCha--;
					if(CountCha==0)
					break;
				}
			}
		}
	
		}
	}
	
	 /// <summary>
	 /// One level's record; State 1 marks an open level and 0 a closed one. CurrentScore and
	 /// CurrentStar are not written by SaveData.
	 /// </summary>
	 public class LevlelData
	{
		 public LevlelData(){
			
		 }
		 public string LevelName;
		 public int Type;
		 public int State;
		 public int  BestScore;
		 public int CurrentScore;
		 public int CurrentStar;
		 public int Star;
	}
	
	//MapType为地图类型
	 public class MapData
	{
		 /// <summary>
		 /// Allocates all twelve level slots, so the loaders can write LD[j] fields without null
		 /// checks.
		 /// </summary>
		 public MapData(){
		 LD=new LevlelData[12];
		for(int i=0;i<12;i++)
			{
			LD[i]=new LevlelData();
			}
		 }
		 public int MapType;
		 public int StarTotal;
		 public int StarGet;
		 public int MapState;
		 public LevlelData[] LD;
		
	}
}
