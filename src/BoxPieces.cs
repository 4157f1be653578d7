/*
 * Animates one piece of a box after the box is blown apart. Start finds the owning BoxParent and,
 * for wooden, kayaku or glass boxes, removes the piece's Rigidbody so its motion is scripted in
 * Update; fragile boxes keep physics. DestructPiece starts the break with a randomized velocity
 * and spin. From then on, Update applies falling, sideways damping and spin decay until the piece
 * reaches the floor at y = 0.
 */
using UnityEngine;

public class BoxPieces : MonoBehaviour {

	private BoxParent boxParent;

	private bool isDestructed = false;
	private Vector3 destructDirection;
	private Vector3 destructRotation;

	void Awake(){
		// Outside the "GamePlay" scene the component disables itself, so Start and Update do not
		// run there.
		if(Application.loadedLevelName != "GamePlay")this.enabled = false;
	}

	// Use this for initialization
	void Start () {
		// The BoxParent is expected on the grandparent, one object between it and the piece.
		boxParent = transform.parent.parent.gameObject.GetComponent<BoxParent>();
		if (boxParent.isWoodenBox || boxParent.isKayaku || boxParent.isGlass) {
			Destroy(GetComponent<Rigidbody>());
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!isDestructed) return;
		if (boxParent.isWoodenBox || boxParent.isKayaku || boxParent.isGlass) {
			// Motion runs only above y = 0; once the piece is clamped to 0 below, it stays put.
			if(transform.position.y > 0){
				// Spin eases toward zero and is applied as degrees per frame.
				destructRotation = Vector3.Lerp(destructRotation, Vector3.zero, Time.deltaTime * 0.3f);
				transform.Rotate(destructRotation);
				// Constant downward acceleration of 3 units per second squared.
				destructDirection += new Vector3(0.0f, -3.0f * Time.deltaTime, 0.0f);
				// Only x and z are damped toward zero; the vertical speed is kept.
				destructDirection = Vector3.Lerp(destructDirection, new Vector3(0.0f, destructDirection.y, 0.0f), Time.deltaTime * 0.2f);
				transform.position += destructDirection * Time.deltaTime;
				if(transform.position.y < 0){
					transform.position = new Vector3(transform.position.x, 0, transform.position.z);
				}
			}
		}
	}

	/// <summary>
	/// Each axis is scaled by a random factor between 1-ratio and 1+ratio, so zero components stay
	/// zero; with ratio 1.0 a component of 4 becomes anything from 0 to 8.
	/// </summary>
	private Vector3 makeBlurred(Vector3 vec, float ratio){
		float x = vec.x + vec.x*Random.Range(-ratio,ratio);
		float y = vec.y + vec.y*Random.Range(-ratio,ratio);
		float z = vec.z + vec.z*Random.Range(-ratio,ratio);
		return new Vector3(x,y,z);
	}

	public void DestructPiece(float power, Vector3 direction){
		isDestructed = true;
		GetComponent<Collider>().enabled = true;
		if (boxParent.isWoodenBox || boxParent.isKayaku || boxParent.isGlass) {
			Destroy(GetComponent<Collider>());
			destructDirection = makeBlurred(direction, 1.0f) * power;
			// With ratio 8, each spin axis ends up between -7 and 9 degrees per frame.
			destructRotation = makeBlurred(new Vector3(1.0f, 1.0f, 1.0f), 8.0f);
			if(boxParent.isKayaku)boxParent.ExplodeKayaku();
			// Reparenting to the box's own parent detaches the piece so it no longer follows the
			// box.
			transform.parent = boxParent.transform.parent;
		} else if (boxParent.isFragile) {
			// The parent body is held kinematic while this piece is released, pushed by an impulse
			// and detached, then handed back to physics.
			boxParent.GetComponent<Rigidbody>().isKinematic = true;
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().AddForceAtPosition(direction * power, transform.position, ForceMode.Impulse);
			transform.parent = boxParent.transform.parent;
			boxParent.GetComponent<Rigidbody>().isKinematic = false;
		}
	}
}
