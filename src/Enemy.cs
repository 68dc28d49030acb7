/*
 * When the Dino component accepts a collision as food, this spawns the assigned particle prefab
 * just below the food and plays the FoodDis sound.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public GameObject particle;
	Sound sd;
	// Use this for initialization
	void Start ()
	{	
		GameObject manSound = GameObject.Find ("ManSound");
		sd = (Sound)manSound.GetComponent (typeof(Sound));	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnCollisionEnter (Collision obj)
	{
		GameObject dino = GameObject.Find ("Dino");
		Dino dinoScrpit = (Dino)dino.GetComponent (typeof(Dino));
		if (dinoScrpit.isFoodCollider (obj, true)) {
			GameObject cparticle = Instantiate (particle) as GameObject;
			GameObject foodsrc = obj.gameObject;
			// The particle goes 30 units below the food's centre, at the food's own depth.
			cparticle.transform.position = new Vector3 (foodsrc.transform.position.x, foodsrc.transform.position.y - 30, foodsrc.transform.position.z);	
			
			sd.PlaySource ("FoodDis", false, (int)AudioType.SoundList);
		}
	}	
	void AttackOver ()
	{
		// Returns this object's sprite animation to its default clip.
		exSpriteAnimation spriteAni = (exSpriteAnimation)GetComponent (typeof(exSpriteAnimation));
		
		spriteAni.Stop ();
		spriteAni.PlayDefault ();
	}
}
