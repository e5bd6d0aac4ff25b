/*
 * A shot that moves sideways until it touches a layer 8 object or five seconds pass. On a hit it
 * asks a portable wall for the matching portal, plays the bgm-tagged audio and spawns a hit
 * effect.
 */
using UnityEngine;
public class lazer : MonoBehaviour {

	public float speed;
	private int direction;

	public bool isLazer1;
	public bool isLazer2;

	public GameObject hit_Blue;
	public GameObject hit_Orange;

	public GameObject hit;

	// Use this for initialization
	void Awake () {
		// direction stays 0 until initiate is called, so a fresh shot does not move until then.
		direction = 0;

		if (isLazer1) {
						hit = hit_Blue;
				} else {
						hit = hit_Orange;
				}
		Invoke ("delete",5f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3 (speed * Time.deltaTime*direction,0,0));
	}

	/// <summary>
	/// The player passes its shootingDirection here, which is -1 or 1, so the shot travels the way
	/// the player faces.
	/// </summary>
	public void initiate(int _direction) {
		direction = _direction;
	}


	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.layer == 8) {
			if( other.gameObject.tag == "portable") {
				if (isLazer1) {
						other.gameObject.GetComponent<portableWall>().generatePortal_1 ();
				} else {
						other.gameObject.GetComponent<portableWall>().generatePortal_2 ();
				}
			}

			GameObject.FindGameObjectWithTag ("bgm").GetComponent<AudioSource>().Play();
			GameObject effect = Instantiate(hit);
			effect.transform.position = transform.position;
			effect.transform.forward = transform.forward;
			Destroy(gameObject);
		}
	}

	private void delete(){
		Destroy (gameObject);
	}
}
