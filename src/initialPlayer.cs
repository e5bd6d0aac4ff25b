/*
 * initial shows the player's sprite. destroy sets the player's control from disablePlayer and then
 * removes this object.
 */
using UnityEngine;

public class initialPlayer : MonoBehaviour {
	public GameObject player;
	public bool disablePlayer;

	public void initial() {
		player.GetComponent<SpriteRenderer> ().enabled = true;
	}

	public void destroy() {

		if (!disablePlayer) {
						player.GetComponent<playerControl> ().enableControl = true;
				} else {
						player.GetComponent<playerControl> ().enableControl = false;
				}

		Destroy (gameObject);
	}

}
