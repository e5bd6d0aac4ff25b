/*
 * Waits two seconds after start, then removes itself and activates the player and the object
 * tagged title.
 */
using UnityEngine;

public class fakeLoading : MonoBehaviour {
	public GameObject player;

	private GameObject title;

	// Use this for initialization
	void Start () {
		Invoke ("destroy",2f);
		title = GameObject.FindGameObjectWithTag ("title");
	}

	private void destroy(){
		Destroy (gameObject);
		player.SetActive (true);
		title.SetActive (true);
	}
}
