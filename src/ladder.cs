/*
 * Drives climbing while the player stays in the ladder trigger. Vertical joystick input past 0.2
 * moves the player at a set speed and suspends normal control, and leaving restores control and
 * ends the climbing animation.
 */
using UnityEngine;

public class ladder : MonoBehaviour {

	public float speed; 
	public Transform offset;

	void OnTriggerStay2D(Collider2D other){
		if (other.tag == "Player") {
			if (other.gameObject.GetComponent<playerControl>().joystick.vertical() > 0.2f) {
				other.gameObject.GetComponent<Animator>().SetBool("isCliming",true);
				other.gameObject.GetComponent<Animator>().SetBool("isWalking",false);

				adjust(other.gameObject);

				other.GetComponent<Rigidbody2D>().velocity = new Vector2(0,speed);
				other.gameObject.GetComponent<playerControl>().enableControl = false;

			} else if (other.gameObject.GetComponent<playerControl>().joystick.vertical() < -0.2f) {
				other.gameObject.GetComponent<Animator>().SetBool("isCliming",true);
				other.gameObject.GetComponent<Animator>().SetBool("isWalking",false);

				adjust(other.gameObject);

				other.GetComponent<Rigidbody2D>().velocity = new Vector2(0,-speed);
				other.gameObject.GetComponent<playerControl>().enableControl = false;
			} else {
				// Inside the 0.2 dead zone the player hangs still with zero velocity but keeps
				// normal control.
				other.gameObject.GetComponent<playerControl>().enableControl = true;

				other.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if (other.tag == "Player") {
			other.gameObject.GetComponent<playerControl>().enableControl = true;
			other.gameObject.GetComponent<Animator>().SetBool("isCliming",false);
		}
	}

	private  void adjust(GameObject player){
		Vector2 tempPos = player.transform.position;
		// Only x is aligned to the offset marker, which centres the player on the ladder while the
		// velocity handles y.
		tempPos.x = offset.position.x;
		player.transform.position = tempPos;
	}

}
