// Stand-in for the iTween tweening library: MoveTo, FadeFrom and ShakePosition work over time as
// a component on the target, MoveTo then calls "oncomplete" on "oncompletetarget"; Stop ends them.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none }

	string kind;
	Hashtable args;
	float elapsed;
	Vector3 from, to;
	float alphaFrom, alphaTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.args = args;
		return tween;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "move", args);
		tween.from = tween.Local ? target.transform.localPosition : target.transform.position;
		tween.to = (Vector3)args["position"];
	}

	/// <summary>Sets the material's alpha to "alpha" and brings it back to its own.</summary>
	public static void FadeFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "fade", args);
		Material m = target.renderer.material;
		tween.alphaTo = m.color.a;
		tween.alphaFrom = args.ContainsKey("alpha") ? (float)args["alpha"] : (float)args["amount"];
		m.color = new Color(m.color.r, m.color.g, m.color.b, tween.alphaFrom);
	}

	/// <summary>Shakes by up to "x" on x, less as time passes, then puts the object back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "shake", args);
		tween.from = tween.Local ? target.transform.localPosition : target.transform.position;
	}

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.GetComponents(typeof(iTween)))
		{
			iTween tween = c as iTween;
			if (tween != null) { tween.enabled = false; Destroy(tween); }
		}
	}

	bool Local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }
	float Duration { get { return args.ContainsKey("time") ? (float)args["time"] : 1f; } }

	void Place(Vector3 p)
	{
		if (Local) transform.localPosition = p;
		else transform.position = p;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / Duration);
		if (kind == "move") Place(from + (to - from) * t);
		else if (kind == "fade")
		{
			Material m = renderer.material;
			m.color = new Color(m.color.r, m.color.g, m.color.b, alphaFrom + (alphaTo - alphaFrom) * t);
		}
		else if (kind == "shake") Place(t < 1 ? from + new Vector3(UnityEngine.Random.Range(-1f, 1f) * (float)args["x"] * (1 - t), 0, 0) : from);
		if (t < 1) return;
		enabled = false;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			Engine.SendMessage(target, (string)args["oncomplete"], null);
		}
	}
}
