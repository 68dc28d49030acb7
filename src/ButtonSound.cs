/*
 * Animates a sound button from StartMenu's MouseMes event, ignoring the message ID and position. A
 * message from this object while state is 0 plays the button sound and sets state to 1, and the
 * next message from another source resets state to 0. The frame shown depends on gd.EnableSound,
 * which this class reads but never changes.
 */
using UnityEngine;
public class ButtonSound : MonoBehaviour 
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
		// Start needs scene objects named Main Camera, MapData and ManSound; if one is missing,
		// Find returns null and the following GetComponent call throws.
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
				// With EnableSound 1 the press shows ClickName and the reset shows NormalName;
				// with 0 they are swapped, and other values change nothing.
				if(gd.EnableSound==1)
				{
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int spi=sp.atlas.GetIndexByName(ClickName);
					sp.SetSprite(sp.atlas, spi, false);
				}
				else if(gd.EnableSound==0)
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
				if(gd.EnableSound==1)
				{
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int spi=sp.atlas.GetIndexByName(NormalName);
					sp.SetSprite(sp.atlas, spi, false);
				}
				else if(gd.EnableSound==0)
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
