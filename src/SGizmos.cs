using UnityEngine;

public class SGizmos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDrawGizmos()
	{
		// Editor-only marker, a 5-unit wire sphere.
		Gizmos.DrawWireSphere(transform.position, 5);
	}
}
