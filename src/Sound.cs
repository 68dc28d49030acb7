/*
 * Plays named sound prefabs as children of a persistent object and cleans them up when they
 * finish. PlaySource instantiates the AudioList entry matching a name if the MapData sound or
 * music switch allows it. Update removes finished children, and isPlaying and StopPlay find
 * children by clip name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound : MonoBehaviour {

	ManageData gd;

	[System.Serializable]
	public class AudioData
	{
		[SerializeField]
		public string AudioName;
		[SerializeField]
		public GameObject go;
	}

	public List<AudioData> AudioList 	= 	new List<AudioData>(); // instantiate the list

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}

	// Update is called once per frame
	void Update () {
		// MapData is looked up each frame until found; until then PlaySource plays nothing.
		if ( gd == null )
		{
			GameObject go = GameObject.Find("MapData");
			if ( go != null ){
				gd = (ManageData)go.GetComponent(typeof(ManageData));
			}
		}
	
		int count = transform.GetChildCount();
		for ( int i = count - 1; i >= 0; i--)
		{
			GameObject go = transform.GetChild(i).gameObject;
			AudioSource aus = (AudioSource)go.GetComponent (typeof(AudioSource));
			// Only the first finished child found, scanning from the end, is removed per frame.
			if ( aus.isPlaying == false )
			{
				GameObject.DestroyObject(go);
				break;
			}
		}
	}

	public GameObject FindObByName(string name)
	{
		foreach (AudioData ad in AudioList)
		{
			if (ad.AudioName == name)
			{
				return ad.go;
			}
		}
		return null;
	}
	
	public void PlaySource(string audioname,bool loop = false,int type = (int)AudioType.SoundList)
	{
		bool isPlay = false;
		if ( gd != null )
		{
			if ( type == (int)AudioType.SoundList )
			{
				// Sound effects need EnableSound set to 1; every other type is treated as music
				// and needs EnableMusic set to 1.
				if ( gd.EnableSound == 1 )
				{
					isPlay = true;
				}
			}
			else
			{
				if ( gd.EnableMusic == 1 )
				{
					isPlay = true;
				}
			}
			
			if ( isPlay == true )
			{
				// FindObByName returns the first AudioList entry with this name, or null when none
				// matches.
				GameObject tempobj = FindObByName(audioname);
				GameObject go = GameObject.Instantiate(tempobj) as GameObject;
				AudioSource otherAUS = (AudioSource)go.GetComponent (typeof(AudioSource));
				otherAUS.loop = loop;
				otherAUS.Play();
				go.transform.parent = gameObject.transform;
			}
		}
	}

	public bool isPlaying(string audioname)
	{
		int count = transform.GetChildCount();
		for ( int i = count - 1; i >= 0; i--)
		{
			GameObject go = transform.GetChild(i).gameObject;
			AudioSource aus = (AudioSource)go.GetComponent (typeof(AudioSource));
			// Returns the state of the highest-index child whose clip has this name, ignoring any
			// others with the same name.
			if ( aus.clip.name == audioname )
			{
				return aus.isPlaying;
			}
		}
		return false;
	}
	
	public void StopPlay(string audioname)
	{
		int count = transform.GetChildCount();
		for ( int i = count - 1; i >= 0; i--)
		{
			GameObject go = transform.GetChild(i).gameObject;
			AudioSource aus = (AudioSource)go.GetComponent (typeof(AudioSource));
			if ( aus.isPlaying && aus.clip.name == audioname)
			{
				aus.Stop();
			}
		}
	}
}
