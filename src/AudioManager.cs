using UnityEngine;

/// <summary>
/// Destroys its object once the sound has finished playing.
/// </summary>
public class AudioManager : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// A source that has not started playing yet is destroyed on the first frame.
		if(!GetComponent<AudioSource>().isPlaying){
			DestroyObject(this.gameObject);
		}
	}
}
