/*
 * Each frame finds a test explosive and logs damage when this object is inside its range with
 * nothing blocking the line between them.
 */
using UnityEngine;

public class raycast : MonoBehaviour {
	
	/// <summary>
	/// Masks out only layer 2, Unity's built-in Ignore Raycast layer.
	/// </summary>
	int RaycastMask = ~(1 << 2);

	// Update is called once per frame
	void Update ()
	{
		DynamiteController_test dc = FindObjectOfType(typeof(DynamiteController_test)) as DynamiteController_test;
		
		float damage;
		Vector3 direction;
		
		if(dc && isAffected(dc, out direction, out damage) )
		{
			Debug.Log ("Damaged!! " + damage);
		}
	}
	
	bool isAffected(DynamiteController_test dc, out Vector3 direction, out float damage)
	{
		bool ret = true;
		
		float len = Vector3.Distance(transform.position, dc.transform.position );
		
	   		
		// Damage falls linearly to zero at the edge of the range. For example, at distance 5 with
		// range 10 and power 1000 it is (1 − 0.5) × 1000 × 0.002 = 1.
		damage = ( 1f - Mathf.Clamp01(len / dc.ExplodeRange) ) *dc.ExplodePower *0.002f;
		direction = transform.position - dc.transform.position;
		
		// At zero distance the method skips every test and reports a hit at full damage.
		if(len > 0)
		{
			if(len > dc.ExplodeRange)
			{
				ret = false;
				
			}
			else
			{
				RaycastHit hit;
				int layer = transform.parent.gameObject.layer;
				// Moves the parent onto the ignored layer so its own colliders cannot block the
				// ray, and the next step restores the original layer.
				transform.parent.gameObject.layer = 2;	//Ignore raycast
				
				if(Physics.Raycast(dc.transform.position, direction, out hit, len, RaycastMask))
				{
					ret = false;
				}
				
				transform.parent.gameObject.layer = layer;
			}
		}
		
		return ret;
	}
}
