/*
 * A click stops jingles, shows the loading screen and plays the click sound; the game is reset
 * only in a later Update, once that sound has finished playing.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour 
{
	GamePlay gplay;
	GameManager gmanager;
	
	private bool isClicked;
	
	void Start () 
	{
		gmanager = GameManager.Inst;
		gplay = GamePlay.Inst;
	}

	void Update () 
	{
		if(isClicked && !GetComponent<AudioSource>().isPlaying)
		{
			isClicked = false;
			gplay.ResetGame();
		}
	}
	
	void OnClick()
	{
		gmanager.StopAllJingles();
		Loading.Inst.StartLoading();
		
		GetComponent<AudioSource>().volume = gmanager.SEVolume;
		GetComponent<AudioSource>().Play();
		isClicked = true;
	}
}
