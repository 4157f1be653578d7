using UnityEngine;

/// <summary>
/// Closes the confirmation window on a yes or no click, wiping saved data first on yes.
/// </summary>
public class ClearDataConfirm : MonoBehaviour {
	public enum ButtonType {
		YES,
		NO
	}
	public ButtonType typeID;
	
	void OnClick() {
		switch(typeID){
			case ButtonType.YES:
				GameManager.Inst.ClearAllData();
				break;
			case ButtonType.NO:
				break;
		}
		
		// Both answers hide the parent window.
		transform.parent.gameObject.SetActive(false);
	}
}
