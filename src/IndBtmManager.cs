/*
 * Slides a UI element: during play it eases back to its starting position, otherwise it drops to
 * one screen height below zero. Each direction has its own timer, which restarts whenever the
 * state flips.
 */
using UnityEngine;

public class IndBtmManager : MonoBehaviour {

	private GamePlay gplay;
	private float moveUpTimer;
	private float moveDownTimer;
	private Vector3 orgPosition;
	private Vector3 hidePosition;

	// Use this for initialization
	void Start () {
		gplay = GamePlay.Inst;
		moveUpTimer = 0;
		orgPosition = transform.position;
		hidePosition = new Vector3(orgPosition.x, - Screen.height, orgPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		if(gplay.isOnPlaying){
			moveDownTimer = 0;
			moveUpTimer += Time.deltaTime;
			// The timer serves as the lerp fraction, so the element reaches its target one second
			// after the state changes.
			transform.position = Vector3.Lerp(transform.position, orgPosition, moveUpTimer);
		}else{
			moveUpTimer = 0;
			moveDownTimer += Time.deltaTime;
			transform.position = Vector3.Lerp(transform.position, hidePosition, moveDownTimer);
		}
	
	}
}
