/*
 * Fills digit sprites on the map screen with star counts from MapData. DisplayStar shows a
 * three-digit total of stars earned on all maps beside a fixed maximum and runs again whenever the
 * current map changes. DisplayMapStar fills per-map two-digit earned and total counts and hides
 * them for maps in state 0 or 1.
 */
using UnityEngine;

public class MapStar : MonoBehaviour {
	private ManageData gd;
	
	private int NowMap;
	
	// Use this for initialization
	void Start () {
		 GameObject go = GameObject.Find("MapData");
        gd=(ManageData)go.GetComponent(typeof(ManageData));
		
		DisplayStar();
	}
	
	private void DisplayMapStar()
	{
		string str=string.Empty;
		string strto=string.Empty;
	for(int i=0;i<3;i++)
	{	
		// D2 pads to two characters, so 7 becomes "07", and each character sets one
		// GSel{map}Num{n} sprite; missing objects are skipped.
		str=string.Format("{0:D2}",gd.Map[i].StarGet);
		strto=string.Format("{0:D2}",gd.Map[i].StarTotal);
		
		if(gd.Map[i].MapState==0||gd.Map[i].MapState==1)
		{
			GameObject go=GameObject.Find("Sel"+(i+1)+"singal");
			if(go!=null)
			go.active=false;
		}
		
		for(int j=0;j<str.Length;j++)
		{
			
			GameObject go=GameObject.Find("GSel"+(i+1)+"Num"+(j+1));
			if(go!=null)
			{
				if(gd.Map[i].MapState==0||gd.Map[i].MapState==1)
				{
					go.active=false;
				}else{
					exSprite s = (exSprite)go.GetComponent(typeof(exSprite));
					s.SetSprite(s.atlas,s.atlas.GetIndexByName("nums4_"+str.Substring(j,1)),false);
				}
			}
		}
		for(int j=0;j<strto.Length;j++)
		{
			
			GameObject go=GameObject.Find("TSel"+(i+1)+"Num"+(j+1));
			if(go!=null)
				{
				if(gd.Map[i].MapState==0||gd.Map[i].MapState==1)
				{
					go.active=false;
				}
				else{
					exSprite s = (exSprite)go.GetComponent(typeof(exSprite));
					s.SetSprite(s.atlas,s.atlas.GetIndexByName("nums4_"+strto.Substring(j,1)),false);
				}
			}
		}
	}
	}
	
	private void DisplayStar()
	{	NowMap=gd.CurrentMap;
		
		// Adds the StarGet of all three maps; D3 then pads the sum, so 45 becomes "045", one
		// character for each GNum1 to GNum3 sprite.
		int StarGet=gd.Map[0].StarGet+gd.Map[1].StarGet+gd.Map[2].StarGet;
		// The shown maximum is fixed at three maps of 36 stars and is not read from ManageData.
		int TotalStar=108;
		
	
		
		string str=string.Format("{0:D3}",StarGet);
	
		
		for(int i=0;i<str.Length;i++)
		{
			GameObject go=GameObject.Find("GNum"+(i+1));
			exSprite s = (exSprite)go.GetComponent(typeof(exSprite));
			s.SetSprite(s.atlas,s.atlas.GetIndexByName("nums3_"+str.Substring(i,1)),false);
		}
		
		str=string.Format("{0:D3}",TotalStar);
		
		for(int i=0;i<str.Length;i++)
		{
			GameObject go=GameObject.Find("TNum"+(i+1));
			exSprite s = (exSprite)go.GetComponent(typeof(exSprite));
			s.SetSprite(s.atlas,s.atlas.GetIndexByName("nums3_"+str.Substring(i,1)),false);
		}
		
 		
	}
	
	// Update is called once per frame
	void Update () {
		// NowMap is set inside DisplayStar, so the counts are redrawn once for each change of
		// CurrentMap.
		if(NowMap!=gd.CurrentMap)
			DisplayStar();
	}
}
