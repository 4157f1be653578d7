/*
 * Loads the scene named AdmobTest2 when clicked.
 */
using UnityEngine;

public class next : MonoBehaviour {

	void OnClick()
	{
		Application.LoadLevel("AdmobTest2");
		
	}
}
