/*
 * Pins a touching player's height. The first contact stores the player's position in the first
 * child, and while contact lasts the player's y is reset to that stored height.
 */
using UnityEngine;

public class movingBrick : MonoBehaviour {
	private GameObject pos;

	// Use this for initialization
	void Start () {
		pos = transform.GetChild (0).gameObject;
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "Player") {
			pos.transform.position = other.gameObject.transform.position;
		}

	}

	void OnCollisionStay2D(Collision2D other) {
		if (other.gameObject.tag == "Player") {
			Debug.Log("adjusting");
			Vector2 temp = other.gameObject.transform.position;
			temp.y = pos.transform.position.y;
			other.gameObject.transform.position = temp;
		}

	}
}
