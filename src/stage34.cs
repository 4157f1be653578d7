/*
 * Keeps one instance of the assigned object at the origin as a child, and instantiates it again
 * whenever it is missing or destroyed.
 */
using UnityEngine;

public class stage34 : MonoBehaviour
{
	public GameObject obj;
	
	private GameObject stageObject;
	
	void Update () 
	{
		if(!stageObject)
			loadStage();
	}
	
	void loadStage()
	{
		stageObject = Instantiate(obj,
				Vector3.zero,
				Quaternion.identity) as GameObject;
		
		stageObject.transform.parent = transform;
	}
	
}
