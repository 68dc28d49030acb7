/*
 * Rocks the object about its z axis at 1.5 degrees per second, reversing once the rotation
 * quaternion's z component reaches ±0.015, about 1.7 degrees either side.
 */
using UnityEngine;
public class BreakMenu : MonoBehaviour 
{
	
	float MaxAngle=0.015f;
	float MinAngle=-0.015f;
	int Direction=1;
	float RShudu=1.5f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Direction>0)
		{
			if(transform.rotation.z<MaxAngle)
			{
				transform.Rotate(0f,0f,RShudu*Time.deltaTime);
			}
			else
			{
				Direction=-1;
			}
		
		}
		else
		{
			if(transform.rotation.z>MinAngle)
			{
				transform.Rotate(0f,0f,-RShudu*Time.deltaTime);
			}
			else
			{
				Direction=1;
			}
		
		}
	}
}
