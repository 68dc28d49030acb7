using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh for each test through the example host, and reads what it shows.
/// </summary>
public abstract class Game
{
	protected readonly Host host;

	protected Game() : this(null) { }

	protected Game(string prefs)
	{
		host = new Host(prefs, TextWriter.Null);
		UnityEngine.Random.seed = 1;
	}

	protected static ManageData Data { get { return Host.Data; } }
	protected static Action_DinoActivity Activity { get { return Host.Activity; } }
	protected static string Scene { get { return Application.loadedLevelName; } }

	protected static T Get<T>(string name) where T : Component
	{
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	protected static string SpriteOf(string name)
	{
		return Get<exSprite>(name).spriteName;
	}

	/// <summary>Whether a clip of that name plays under ManSound.</summary>
	protected static bool Playing(string clip)
	{
		return Sounding(clip) > 0;
	}

	/// <summary>How many copies of the clip play under ManSound.</summary>
	protected static int Sounding(string clip)
	{
		return Host.Playing().FindAll(c => c == clip).Count;
	}

	/// <summary>Loads a scene as a script would, and runs its first frame.</summary>
	protected void Load(string scene)
	{
		Application.LoadLevel(scene);
		host.Wait(Host.Frame);
	}
}
