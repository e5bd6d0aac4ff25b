/*
 * When the player enters, the background music object switches to the final track and the player's
 * final walking animation starts.
 */
using UnityEngine;

public class finalTrigger : MonoBehaviour {

	public AudioClip finalBGM;
	public GameObject BGM;

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			BGM.GetComponent<AudioSource>().clip = finalBGM;
			BGM.GetComponent<AudioSource>().Play();
			other.gameObject.GetComponent<playerControl>().finalAnimation = true;
		}
	}
}
