/*
 * Works as a level exit. The player entering or leaving the trigger plays a sound and toggles the
 * opening animation, and touching the solid collider loads the next level.
 */
using UnityEngine;

public class finalPoint : MonoBehaviour {

	public int currentLevel;
	private Animator anim;

	// Use this for initialization
	void Start () {
		// Incremented once at start, so a value of 3 set in the inspector loads the scene named
		// "4" on contact.
		currentLevel++;
		anim = GetComponent<Animator> ();
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			GetComponent<AudioSource> ().Play ();
			anim.SetBool ("opening",true);
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			GetComponent<AudioSource>().Play();
			anim.SetBool("opening",false);
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "Player") {
			anim.SetBool("opening",false);
			Application.LoadLevel(""+currentLevel);
		}
	}
}
