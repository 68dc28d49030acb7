using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the engine's part: starts the game, builds each scene through Scenes, and turns the
/// typed commands into taps, drags and time.
/// </summary>
public class Host
{
	public const float Frame = 1f / 30f;
	readonly string prefs;
	readonly TextWriter output;

	/// <summary>Starts the game from the PlayerPrefs file, if there is one, at the start scene.</summary>
	public Host(string prefsPath, TextWriter output)
	{
		prefs = prefsPath;
		this.output = output;
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		if (prefs != null && File.Exists(prefs)) PlayerPrefs.Load(prefs);
		Engine.Out = output;
		Engine.SceneBuilder = Scenes.Build;
		Engine.Build(Scenes.Persistent);
		Engine.Frame(Frame);
		Engine.LoadNow("start");
	}

	public static ManageData Data { get { return (ManageData)GameObject.Find("MapData").GetComponent(typeof(ManageData)); } }
	public static Sound Sound { get { return (Sound)GameObject.Find("ManSound").GetComponent(typeof(Sound)); } }
	public static Action_DinoActivity Activity { get { return UnityPlayer.currentActivity; } }

	/// <summary>Runs one typed command; false once it was quit.</summary>
	public bool Run(string line)
	{
		string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "tap": Tap(w[1], w.Length > 3 ? Num(w[2]) : 0, w.Length > 3 ? Num(w[3]) : 0); break;
			case "swipe": Swipe(Num(w[1])); break;
			case "wait": Wait(Num(w[1])); break;
			case "show": output.Write(Show()); break;
			case "gizmos": output.Write(DrawGizmos()); break;
			case "quit": Quit(); return false;
			default: output.WriteLine("unknown command " + w[0]); break;
		}
		return true;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Presses over the object's centre (plus the offset) for one frame and releases it the next.</summary>
	public void Tap(string name, float dx = 0, float dy = 0)
	{
		if (Press(name, dx, dy)) Release();
	}

	/// <summary>Presses over the object's centre (plus the offset) for one frame, once it is there.</summary>
	public bool Press(string name, float dx = 0, float dy = 0)
	{
		GameObject go = GameObject.Find(name);
		for (int i = 0; go == null && i < 150; i++)
		{
			Engine.Frame(Frame);
			go = GameObject.Find(name);
		}
		if (go == null)
		{
			output.WriteLine("no " + name);
			return false;
		}
		Vector3 centre = go.collider != null ? go.collider.bounds.center : go.transform.position;
		Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		Input.Press(cam.WorldToScreenPoint(centre + new Vector3(dx, dy, 0)));
		Engine.Frame(Frame);
		return true;
	}

	/// <summary>Lifts the button where it was pressed, for one frame.</summary>
	public void Release()
	{
		Input.Release();
		Engine.Frame(Frame);
	}

	/// <summary>Drags one touch dx screen pixels, 20 a frame, then lifts it.</summary>
	public void Swipe(float dx)
	{
		int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(dx) / 20));
		Input.SetTouch(TouchPhase.Began, new Vector2(0, 0));
		Engine.Frame(Frame);
		for (int i = 0; i < steps; i++)
		{
			Input.SetTouch(TouchPhase.Moved, new Vector2(dx / steps, 0));
			Engine.Frame(Frame);
		}
		Input.SetTouch(TouchPhase.Ended, new Vector2(0, 0));
		Engine.Frame(Frame);
		Input.EndTouch();
	}

	public void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Frame(Frame);
	}

	/// <summary>The scene's sprites, the saved data, the sounds playing and the ads.</summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Objects)
		{
			exSprite sp = (exSprite)go.GetComponent(typeof(exSprite));
			Renderer r = go.renderer;
			exSpriteAnimation anim = (exSpriteAnimation)go.GetComponent(typeof(exSpriteAnimation));
			string shown = sp != null ? sp.spriteName : (r != null && r.material.mainTexture != null ? r.material.mainTexture.name : "");
			if (!go.active || (shown == "" && (anim == null || anim.playingName == ""))) continue;
			Vector3 p = go.transform.position;
			sb.Append(string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0.#}, {2:0.#}): {3}", go.name, p.x, p.y, shown));
			if (anim != null && anim.playingName != "") sb.Append(" (" + anim.playingName + ")");
			sb.AppendLine();
		}
		ManageData gd = Data;
		sb.AppendLine("data: map " + gd.CurrentMap + ", level " + gd.CurrentLevel + ", music " + gd.EnableMusic + ", sound " + gd.EnableSound
			+ ", food " + gd.FoodType + ", rate " + gd.bRate + " (asked " + gd.RateCount + ")");
		for (int i = 0; i < 3; i++)
		{
			ManageData.MapData m = gd.Map[i];
			sb.Append("  world " + i + ": state " + m.MapState + ", stars " + m.StarGet + "/" + m.StarTotal + "; levels (state/stars/best)");
			foreach (ManageData.LevlelData ld in m.LD) sb.Append(" " + ld.State + "/" + ld.Star + "/" + ld.BestScore);
			sb.AppendLine();
		}
		sb.AppendLine("playing: " + string.Join(" ", Playing()));
		sb.AppendLine(Activity.ToString());
		return sb.ToString();
	}

	/// <summary>The names of the clips playing under ManSound, a copy each.</summary>
	public static List<string> Playing()
	{
		List<string> playing = new List<string>();
		Transform sound = Sound.transform;
		for (int i = 0; i < sound.childCount; i++)
		{
			AudioSource aus = (AudioSource)sound.GetChild(i).gameObject.GetComponent(typeof(AudioSource));
			if (aus.isPlaying) playing.Add(aus.clip.name);
		}
		return playing;
	}

	/// <summary>Sends OnDrawGizmos to every object, as the editor does, and lists what was drawn.</summary>
	public string DrawGizmos()
	{
		Gizmos.drawn.Clear();
		foreach (GameObject go in Engine.Objects) Engine.SendMessage(go, "OnDrawGizmos", null);
		StringBuilder sb = new StringBuilder();
		foreach (string shape in Gizmos.drawn) sb.AppendLine("  " + shape);
		return sb.ToString();
	}

	/// <summary>Ends the game: every object is destroyed, then PlayerPrefs is saved to the file.</summary>
	public void Quit()
	{
		foreach (GameObject go in Engine.Objects) UnityEngine.Object.Destroy(go);
		Engine.Flush();
		if (prefs != null) PlayerPrefs.Save(prefs);
	}
}
