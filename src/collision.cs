using UnityEngine;

/// <summary>
/// Logs collisions and trigger entries for this object only.
/// </summary>
public class collision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Needs a collider on this object; trigger entry needs a trigger collider on one side.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
		Debug.Log("OnCollisionEnter");
	}
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("OnTriggerEnter");
	}
}
