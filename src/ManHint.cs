using UnityEngine;

/// <summary>
/// Holds a reference to a hint object set in the inspector; it has no behaviour of its own.
/// </summary>
public class ManHint : MonoBehaviour
{
    public GameObject HintObj;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
