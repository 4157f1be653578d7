/*
 * Shows the loading overlay and confirms the entered player name.
 */
using UnityEngine;

public class playerNameOK : MonoBehaviour {

	void OnClick() {
		Loading.Inst.StartLoading();
		FindObjectOfType<playerNameManager>().SetPlayerName();
	}
}
