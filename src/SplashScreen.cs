using UnityEngine;

/// <summary>
/// On every scene's camera: StartFade fades the screen out for a moment, then loads levelToLoad.
/// </summary>
public class SplashScreen : MonoBehaviour {
	
	public string levelToLoad;
	float fadeTime=0.5f;
	bool bFade=false;
	float alpha=0;
	
	// Update is called once per frame
	void Update () {
		if(bFade)
		{
			alpha+=Time.deltaTime/fadeTime;
			if(alpha>=1)
			{
				bFade=false;
				Application.LoadLevel(levelToLoad);
			}
		}
	}
	
	/// <summary>
	/// Callers may ask every frame until the scene changes; a fade under way goes on as it is.
	/// </summary>
	public void StartFade()
	{
		if(bFade)
			return;
		alpha=0;
		bFade=true;
	}
}
