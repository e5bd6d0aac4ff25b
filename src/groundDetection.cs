/*
 * Any collision restores the player's jump, because no tag is checked.
 */
using UnityEngine;

public class groundDetection : MonoBehaviour {

	public GameObject player;

	void OnCollisionEnter2D(Collision2D other) {
		player.GetComponent<playerControl>().enableJump ();
	}
}
