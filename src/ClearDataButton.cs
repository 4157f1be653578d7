/*
 * Opens the clear-data confirmation window on click.
 */
using UnityEngine;

public class ClearDataButton : MonoBehaviour {
	public GameObject ClearDataWindow;
	
	void OnClick() {
		ClearDataWindow.SetActive(true);
	}
}
