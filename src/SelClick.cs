/*
 * Controls one level-select tile, chosen by MapIndex: it shows that map's star counts, plays an
 * unlock animation, and reacts to press messages from ManageMap's JointMes event. For maps 0 to 2,
 * Update runs a step machine. Step 0 waits until the map's state is 1 and the tile is near x = 0,
 * step 1 fades the lock and tile out, step 2 swaps in txtMap and fades back in, and step 3 follows
 * once the map state is set to 2 and does nothing further. Presses enlarge the tile to fScale with
 * a button sound, or play the lock animation on a locked tile.
 */
using UnityEngine;

public class SelClick : MonoBehaviour {
	public int MapIndex;

	Sound sd;
	GameObject DealOb;
	ManageData gd;
	GameObject obSingal;
	GameObject Num1;
	GameObject Num2;
	GameObject TNum1;
	GameObject TNum2;
	/// <summary>
	/// Unlock animation step, 0 to 3; see UnlockUpdate.
	/// </summary>
	int Step = 0;
	GameObject LockObj;
	float fScale = 1.1f;
	/// <summary>
	/// Shared fade value: DealUnlock lowers it from 1 to 0, then DealMapDisplay raises it back to
	/// 1.
	/// </summary>
	float alpha = 1;

	public Texture txtMap;

	
	// Use this for initialization
	void Start () {
		GameObject go = GameObject.Find("ManageMap");
		ManageMap mm = (ManageMap)go.GetComponent(typeof(ManageMap));
		mm.JointMes += new ManageMap.JointMessageObj(JointMessage);

		go = GameObject.Find("MapData");
		gd = (ManageData)go.GetComponent(typeof(ManageData));
		go = GameObject.Find("ManSound");
		sd = (Sound)go.GetComponent(typeof(Sound));
		// References are cached before DisplayMapStar may deactivate these objects.
		// GameObject.Find does not return inactive objects, and DealMapDisplay needs these
		// references later to switch the objects back on.
		SavaObj ();

		LockObj = GameObject.Find ("Lock" +(MapIndex+1));
		if ( MapIndex < 3 )
		{
			DisplayMapStar();
		}
	}

	void DisplayParticle ()
	{
		GameObject ob = GameObject.Find ("Particle System Left");
		ParticleEmitter em = (ParticleEmitter)ob.GetComponent (typeof(ParticleEmitter));
		em.emit = true;

		ob = GameObject.Find ("Particle System Right B2");
		em = (ParticleEmitter)ob.GetComponent (typeof(ParticleEmitter));
		em.emit = true;

		ob = GameObject.Find ("Particle System Right B1");
		em = (ParticleEmitter)ob.GetComponent (typeof(ParticleEmitter));
		em.emit = true;
		ob = GameObject.Find ("Particle System Right B21");
		em = (ParticleEmitter)ob.GetComponent (typeof(ParticleEmitter));
		em.emit = true;
		sd.PlaySource("ShotPs",false,(int)AudioType.SoundList);
	}



	void SavaObj(){
		obSingal = GameObject.Find ("Sel" +(MapIndex+1)+"singal");
		Num1 = GameObject.Find ("GSel" +(MapIndex+1)+"Num1");
		Num2 = GameObject.Find ("GSel" +(MapIndex+1)+"Num2");
		TNum1 = GameObject.Find ("TSel" +(MapIndex+1)+"Num1");
		TNum2 = GameObject.Find ("TSel" +(MapIndex+1)+"Num2");
	}

	// Update is called once per frame
	void Update () {
		UnlockUpdate ();
	}

	void UnlockUpdate(){
		if ( Step == 0 && MapIndex < 3)
		{
			if ( gd.Map[MapIndex].MapState == 1 )
			{
				// Starts the unlock only once the tile sits within 5 world units of x = 0.
				if ( Mathf.Abs( transform.position.x ) < 5 )
				{
					Step = 1;
					sd.PlaySource("unlocklevel",false,(int)AudioType.SoundList);
					// A transparent shader is used so the alpha changes below show on screen.
					Shader shader = Shader.Find ("Transparent/Diffuse");       
					if ( LockObj )
					{
						renderer.material.shader = shader;
						LockObj.renderer.material.shader = shader;
					}
				}
			}
		}
		else if ( Step == 1 )
		{
			DealUnlock();
		}
		else if ( Step == 2 )
		{
			DealMapDisplay();
		}
	}

	void DisplayMapStar()
	{
		string str = string.Empty;
		string strTotal = string.Empty;

		int index = MapIndex;

		str = string.Format ("{0:D2}",  gd.Map [index].StarGet);
		strTotal = string.Format ("{0:D2}",  gd.Map [index].StarTotal);

		// States 0 and 1 hide the signal and digit objects. Any other state, such as 2 set after
		// the unlock, shows the counts with nums4_ digits.
		if ( gd.Map [index].MapState == 0 || gd.Map [index].MapState == 1 )
		{
			GameObject ob1 = GameObject.Find ("Sel" + (index+1) + "singal" );
			if ( ob1 != null )
			{
				ob1.active = false;
			}
		}

		//GNum
		for ( int i = 0; i < str.Length; i++ )
		{
			GameObject ob = GameObject.Find ("GSel"+(index+1)+"Num" + (i + 1));
			if ( ob != null )
			{
				
				if ( gd.Map [index].MapState == 0 || gd.Map [index].MapState == 1 )
				{
					ob.active = false;
				}else{
					exSprite sp = (exSprite)ob.GetComponent (typeof(exSprite));
					sp.SetSprite (sp.atlas, sp.atlas.GetIndexByName ("nums4_" + str.Substring(i,1)), false);
				}
			}
		}
		
		//TNum
		for ( int i = 0; i < strTotal.Length; i++ )
		{
			GameObject ob = GameObject.Find ("TSel"+(index+1)+"Num" + (i + 1));
			if ( ob != null )
			{
				if ( gd.Map [index].MapState == 0 || gd.Map [index].MapState == 1 )
				{
					ob.active = false;
				}else{
					exSprite sp = (exSprite)ob.GetComponent (typeof(exSprite));
					sp.SetSprite (sp.atlas, sp.atlas.GetIndexByName ("nums4_" + strTotal.Substring(i,1)), false);
				}
			}
		}
	}

	void DealMapDisplay()
	{
		// At 0.5 per second, the fade from 0 back to 1 takes about two seconds.
		alpha += 0.5f * Time.deltaTime;
		if ( alpha < 1)
		{
			renderer.material.color = new Color( LockObj.renderer.material.color.r,
			                                    LockObj.renderer.material.color.g,
			                                    LockObj.renderer.material.color.b,
			                                    Mathf.Clamp01( alpha ) );
		}else{
			renderer.material.color = new Color( LockObj.renderer.material.color.r,
			                                    LockObj.renderer.material.color.g,
			                                    LockObj.renderer.material.color.b,
			                                    Mathf.Clamp01( 1 ) );
			// Step 3 is terminal: UnlockUpdate has no branch for it.
			Step = 3;
			gd.Map[MapIndex].MapState = 2;
			obSingal.active = true;
			Num1.active = true;
			Num2.active = true;
			TNum1.active = true;
			TNum2.active = true;

			// Called with the state now 2, so the digits are drawn rather than hidden.
			DisplayMapStar();
		}
	}

	void DealUnlock()
	{
		// Starting from 1, alpha drops below 0 after about two seconds.
		alpha += -0.5f * Time.deltaTime;
		if ( alpha < 0 )
		{
    		alpha = 0;
			// The new texture is set while the tile is fully transparent, so the swap is hidden by
			// the fade.
			gameObject.renderer.materials[0].mainTexture = txtMap;
			renderer.material.color = new Color( LockObj.renderer.material.color.r,
			                                    LockObj.renderer.material.color.g,
			                                    LockObj.renderer.material.color.b,
			                                    Mathf.Clamp01( alpha ) );
			Step = 2;
			DisplayParticle();
			if ( LockObj )
			{
				LockObj.active = false;
			}
		}
		else
		{
			if ( LockObj != null)
			{
				LockObj.renderer.material.color = new Color( LockObj.renderer.material.color.r,
				                                            LockObj.renderer.material.color.g,
				                                            LockObj.renderer.material.color.b,
				                                            Mathf.Clamp01( alpha ) );

				// The tile takes the lock's colour with the same alpha, so both fade together.
				renderer.material.color = new Color( LockObj.renderer.material.color.r,
				                                    LockObj.renderer.material.color.g,
				                                    LockObj.renderer.material.color.b,
				                                    Mathf.Clamp01( alpha ) );

			}
		}
	}

	//消息数据处理
	 public void JointMessage(GameObject src,int Mesid, Vector3 pos)
	{
		if ( Mesid == (int)enMsg.MSG_CLICK1 )
		{
			if ( src == gameObject )
			{
				//触摸大关卡
				if ( MapIndex == 0 ||
				     MapIndex == 3  )
				{
					// Checking the current scale means the sound plays only when the tile first
					// grows, not on every repeated press message.
					if ( gameObject.transform.localScale.x != fScale)
					{
						sd.PlaySource("button",false,(int)AudioType.SoundList);
						gameObject.transform.localScale = new Vector3( fScale,fScale,1);
					}
				}
				//触摸未解锁大关卡
				else if ( MapIndex == 1 || 
				         MapIndex == 2)
				{
					if ( gd.Map [MapIndex].MapState == 0 )
					{
						GameObject ob = GameObject.Find("Lock" + (MapIndex+1));
						exSpriteAnimation anim = (exSpriteAnimation)ob.GetComponent (typeof(exSpriteAnimation));
						// Starts the lock animation only if it is not already running, so held
						// presses do not restart it.
						if ( anim.IsPlaying(string.Empty) == false )
						{
							anim.PlayDefault();
						}
					}else{
						if ( gameObject.transform.localScale.x != fScale)
						{
							sd.PlaySource("button",false,(int)AudioType.SoundList);
							gameObject.transform.localScale = new Vector3( fScale,fScale,1);
						}
					}
				}

			}
			else
			{
				//触摸大关卡
				if ( MapIndex == 0 ||
				    MapIndex == 3  )
				{
					if ( gameObject.transform.localScale.x != 1)
					{
						gameObject.transform.localScale = new Vector3( 1,1,1);
					}
				}
				else if ( MapIndex == 1 || 
				         MapIndex == 2)
				{
					// A locked tile (state 0) is never enlarged here, so it is not reset.
					if ( gd.Map [MapIndex].MapState > 0)
					{
						if ( gameObject.transform.localScale.x != 1)
						{
							gameObject.transform.localScale = new Vector3( 1,1,1);
						}
					}
				}
			}
		}else if ( Mesid == 2 )
		{
			// Message 2 restores the normal scale whatever the source.
			if ( gameObject.transform.localScale.x != 1)
			{
				gameObject.transform.localScale = new Vector3( 1,1,1);
			}
		}
	}

}
