using UnityEngine;

public class ngui_scroll : MonoBehaviour
{
	

	// Use this for initialization
	void Start ()
	{
		
		UISprite bg = GameObject.Find("ScrollBG").GetComponent<UISprite>();
		// Width is in NGUI pixels.
		bg.width = 10000;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
