/*
 * Animates a music button from StartMenu's MouseMes event, ignoring the message ID and position. A
 * message from this object while state is 0 plays the button sound and sets state to 1. The next
 * message from any other source resets state to 0. The sprite shown at each step depends on
 * gd.EnableMusic, which is only read here.
 */
using UnityEngine;
public class BottonMusic: MonoBehaviour 
{
	StartMenu sms;
	int state;
	public string NormalName;
	public string ClickName;
	ManageData gd;
	Sound sd;
	void Start ()
	{
		state=0;
		GameObject cam=GameObject.Find("Main Camera");
		sms=(StartMenu)cam.GetComponent(typeof(StartMenu));
		sms.MouseMes+=new StartMenu.MouseDownObj(MouseMessage);
		cam=GameObject.Find("MapData");
		gd=(ManageData)cam.GetComponent(typeof(ManageData));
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
				
				sd.PlaySource("button",false,(int)AudioType.SoundList);
				// With EnableMusic 1 the press shows ClickName and the reset shows NormalName;
				// with 0 the two are swapped, and any other value leaves the sprite unchanged.
				if(gd.EnableMusic==1)
				{
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int spi=sp.atlas.GetIndexByName(ClickName);
					sp.SetSprite(sp.atlas, spi, false);
				}
				else if(gd.EnableMusic==0)
				{
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int spi=sp.atlas.GetIndexByName(NormalName);
					sp.SetSprite(sp.atlas, spi, false);
				}
				state=1;
			}
		}
		else
		{
			if(state==1)
			{
				if(gd.EnableMusic==1)
				{
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int spi=sp.atlas.GetIndexByName(NormalName);
					sp.SetSprite(sp.atlas, spi, false);
				}
				else if(gd.EnableMusic==0)
				{
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int spi=sp.atlas.GetIndexByName(ClickName);
					sp.SetSprite(sp.atlas, spi, false);
				}
				state=0;
			}
		}
	}
}
