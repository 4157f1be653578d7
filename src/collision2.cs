/*
 * Logs this object's name, the collision's relative speed and each contact's other object, and
 * draws each contact normal as a one-unit white ray in the Scene view.
 */
using UnityEngine;

public class collision2 : MonoBehaviour {

	void OnCollisionEnter( Collision collision )
	{
		Debug.Log("********** my name is " + gameObject.name);
		Debug.Log("collision.relativeVelocity.magnitude = " + collision.relativeVelocity.magnitude);
		
		foreach (ContactPoint contact in collision.contacts as ContactPoint[])
		{
			Debug.Log("contact.otherCollider.gameObject.name = " + contact.otherCollider.gameObject.name);
			Debug.DrawRay(contact.point, contact.normal, Color.white);
		}
	}
}
