/*
 * A pressure pad. A player or grabbable object inside keeps the linked verticalPlatform triggered
 * and the pad animation on, and a sound plays on entering and leaving.
 */
using UnityEngine;

public class trigger : MonoBehaviour {
	public GameObject triggerObject;

	// Use this for initialization
	void Start () {
	
	}

	/* trigger a moving platform is some items stay on the goal */
	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "grabbable") {
			if(triggerObject.GetComponent<verticalPlatform>()) {
			triggerObject.GetComponent<verticalPlatform>().trigger();
			}
						GetComponent<Animator> ().SetBool ("triggered", true);
			}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "grabbable") {
			GetComponent<AudioSource>().Play();
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "grabbable") {

			GetComponent<AudioSource>().Play();

			if(triggerObject.GetComponent<verticalPlatform>()) {
			// If two objects sit on the pad and one leaves, the platform is released, but the next
			// stay call from the other triggers it again.
			triggerObject.GetComponent<verticalPlatform>().unTrigger();
			}
			GetComponent<Animator>().SetBool("triggered",false);
		}
	}
}
