using UnityEngine;

public class ShowResultButton : MonoBehaviour 
{
	private float moveUpTimer;
	private float moveDownTimer;
	
	private Vector3 orgPosition;
	private Vector3 hidePosition;
	
	GamePlay gplay;
	GameManager gmanager;
	
	void Start () 
	{
		gmanager = GameManager.Inst;
		gplay = GamePlay.Inst;
		transform.FindChild("Label").GetComponent<UILabel>().text = gmanager.GetText((int)GameManager.TEXT.BTN_SCOREBOARD);
		
		moveUpTimer = 0;
		orgPosition = transform.position;
		// The hidden y is 1.2 times the screen height in pixels, e.g. 1152 on a 960-pixel-high
		// screen.
		hidePosition = new Vector3(orgPosition.x, Screen.height * 1.2f, orgPosition.z);
	}
	
	void Update () 
	{
		if(gplay.isOnFinishing)
		{
			moveDownTimer = 0;
			moveUpTimer += Time.deltaTime;
			// Lerp from the current position with a growing t eases the button in and arrives once
			// t reaches 1, after about one second.
			transform.position = Vector3.Lerp(transform.position, orgPosition, moveUpTimer);
		}
		else
		{
			moveUpTimer = 0;
			moveDownTimer += Time.deltaTime;
			transform.position = Vector3.Lerp(transform.position, hidePosition, moveDownTimer);
		}
	}

	
	void OnPress(bool isDown)
	{
		// Acts on press down, not on release.
		if(isDown)
		{
			GetComponent<AudioSource>().volume = gmanager.SEVolume;
			GetComponent<AudioSource>().Play();
			gplay.Resulting();
		}
	}
}
