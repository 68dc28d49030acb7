// Stand-in for the ex2D plug-in's exSpriteAnimation: named clips with a length and events at
// times. A clip's events go to the scripts of its object and of its parents, and the clip stops
// at its end; no frames are drawn.
using System.Collections.Generic;
using UnityEngine;

public class exSpriteAnimClip
{
	public readonly string name;
	public readonly float length;
	public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

	public exSpriteAnimClip(string name, float length) { this.name = name; this.length = length; }

	/// <summary>Adds an event that calls the named method at the given time of the clip.</summary>
	public exSpriteAnimClip At(float time, string method)
	{
		events.Add(new KeyValuePair<float, string>(time, method));
		events.Sort((a, b) => a.Key.CompareTo(b.Key));
		return this;
	}
}

public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	public exSpriteAnimClip defaultAnimation;
	exSpriteAnimClip playing;
	float time;
	int plays;

	/// <summary>The name of the clip playing, or "" when none is.</summary>
	public string playingName { get { return playing == null ? "" : playing.name; } }

	public void Play(string name)
	{
		playing = animations.Find(c => c.name == name);
		time = 0;
		plays++;
	}

	public void PlayDefault()
	{
		playing = defaultAnimation;
		time = 0;
		plays++;
	}

	public void Stop()
	{
		playing = null;
		plays++;
	}

	/// <summary>Whether the named clip plays; "" asks whether any clip does.</summary>
	public bool IsPlaying(string name)
	{
		return playing != null && (name == "" || playing.name == name);
	}

	void Update()
	{
		if (playing == null) return;
		exSpriteAnimClip clip = playing;
		float from = time;
		time += Time.deltaTime;
		bool end = time >= clip.length;
		if (end) playing = null;
		int serial = plays;
		foreach (KeyValuePair<float, string> e in clip.events)
		{
			if (e.Key < from || (e.Key >= time && !(end && e.Key <= clip.length))) continue;
			Engine.SendMessageUpwards(gameObject, e.Value);
			if (plays != serial) break;
		}
	}
}
