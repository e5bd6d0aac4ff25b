/*
 * When the player enters this trigger, camera following stops and the end clip plays. The current
 * level reloads two seconds later.
 */
using UnityEngine;

public class deadzone : MonoBehaviour {

	public AudioClip end;

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			Camera.main.GetComponent<cameraFollowing> ().enabled = false;
			GetComponent<AudioSource> ().clip = end;
			GetComponent<AudioSource> ().Play ();
			Invoke ("replay",2f);
		}
	}
	void replay(){
		Application.LoadLevel (Application.loadedLevel);
	}
}
