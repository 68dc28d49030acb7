/*
 * Animates a start-menu button from StartMenu's MouseMes event. A message from this object while
 * state is 0 plays the button sound, shows ClickName and sets state to 1. The next message from
 * another source shows NormalName and sets state back to 0. Each swap is skipped when that frame
 * is already showing.
 */
using UnityEngine;
public class ButtonMy : MonoBehaviour 
{
	StartMenu sms;	
	public int state;
	public string NormalName;
	public string ClickName;
	Sound sd;
	
	void Start ()
	{
		state=0;
		GameObject cam=GameObject.Find("Main Camera");
		sms=(StartMenu)cam.GetComponent(typeof(StartMenu));
		sms.MouseMes+=new StartMenu.MouseDownObj(MouseMessage);
		cam=GameObject.Find("ManSound");
		sd=(Sound)cam.GetComponent(typeof(Sound));
	}
	void Update () 
	{
		
	}
	void OnDestroy()
	{
		
	}
	public void MouseMessage(GameObject src,int Mesid,Vector3 pos)
	{
		if(src==gameObject)//down
		{
			if(state==0)
			{
				sd.PlaySource("button",false,(int)AudioType.SoundList);
				exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
				int spi=sp.atlas.GetIndexByName(ClickName);
				if(spi!=sp.index)
				{
					sp.SetSprite(sp.atlas, spi, false);
				}
				state=1;
			}
		}
		else
		{
			if(state==1)
			{
				{	
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int spi=sp.atlas.GetIndexByName(NormalName);
					if(spi!=sp.index)
					{
						sp.SetSprite(sp.atlas, spi, false);
					}
					state=0;
				}
			}
		}
	}
}
