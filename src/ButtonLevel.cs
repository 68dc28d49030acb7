/*
 * Animates a level-screen button from Level's MouseMes event. A message from this object while
 * state is 0 sets state to 1. If the ClickName frame differs from the current one, it also plays
 * the button sound and shows that frame. A later message from any other source shows NormalName
 * and resets state to 0.
 */
using UnityEngine;
public class ButtonLevel: MonoBehaviour 
{
	Level sms;
	int state;
	public string NormalName;
	public string ClickName;
	Sound sd;
	void Start ()
	{
		state=0;
		GameObject cam=GameObject.Find("Level");
		sms=(Level)cam.GetComponent(typeof(Level));
		sms.MouseMes+=new Level.MouseDownObj(MouseMessage);
		cam=GameObject.Find("ManSound");
		sd=(Sound)cam.GetComponent(typeof(Sound));
	}
	void OnDestroy()
	{
		
	}
	void Update ()
	{
		
	}
	public void MouseMessage(GameObject src,int Mesid,Vector3 pos)
	{
		if(src==gameObject)//down
		{
			if(state==0)
			{
				exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
				int spi=sp.atlas.GetIndexByName(ClickName);
				if(spi!=sp.index)
				{	
					sd.PlaySource("button",false,(int)AudioType.SoundList);
					sp.SetSprite(sp.atlas, spi, false);
				}
				state=1;
			}
		}
		else
		{
			if(state==1)
			{
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int spi=sp.atlas.GetIndexByName(NormalName);
					sp.SetSprite(sp.atlas, spi, false);
					state=0;
				
			}
		}
	}
}
