using UnityEngine;

public class cameraFollowing : MonoBehaviour {

	public GameObject traget;
	private Vector3 pos;
	public float followingSpeed;
	
	// Use this for initialization
	void Start () {
		Screen.SetResolution (1280,800, true, 60);
		Camera.main.aspect = 1.78f;

	}
	
	// Update is called once per frame
	void FixedUpdate () {
		pos = new Vector3(traget.transform.position.x,traget.transform.position.y,transform.position.z); // camera follows the character's x and y, keeping its own depth
		// The factor is followingSpeed times the frame time, for example 5 × 0.02 = 0.1, so each
		// step covers 10% of the remaining gap.
		transform.position = Vector3.Lerp (transform.position,pos,followingSpeed * Time.deltaTime); // using the lerp moves the camera to the new location smoothly.
	}
}
