/*
 * Handles the briefing buttons. Play shows the loading overlay, closes the briefing and starts the
 * play sound that leads to GamePlay. Cancel only closes the briefing.
 */
using UnityEngine;

public class briefingButton : MonoBehaviour {
	public enum Type {
		PLAY,
		CANCEL
	}
	public Type buttonType;
	
	bool isPressed;
	
	void OnClick() {
		SelectMissionManager smanager = SelectMissionManager.Inst;
		
		if(buttonType == Type.PLAY){
			Loading.Inst.StartLoading();
			smanager.CloseBriefing();
			smanager.LetsPlay();
		}else if(buttonType == Type.CANCEL){
			smanager.CloseBriefing();
		}
		isPressed = true;
	}
}
