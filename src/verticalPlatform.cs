/*
 * Eases its first child toward the third child's position while triggered, and back toward the
 * second child's position otherwise.
 */
using UnityEngine;

public class verticalPlatform : MonoBehaviour {

	public float movingSpeed;
	public bool triggered;

	/*the platform has two position */
	private GameObject platform;
	private Vector3 pos1;
	private Vector3 pos2;

	// Use this for initialization
	void Start () {
		platform = transform.GetChild (0).gameObject;

		pos1 = transform.GetChild (1).transform.position;
		pos2 = transform.GetChild (2).transform.position;

		triggered = false;

		platform.transform.position = pos1;
	}
	
	// Update is called once per frame
	void Update () {
		if (triggered) {
			// Each frame the lerp covers a fraction of the remaining gap. For example, speed 2 at
			// 0.02 s moves 4% of it, so the platform slows near the target.
			platform.transform.position = Vector3.Lerp(platform.transform.position, pos2,movingSpeed*Time.deltaTime);		}
		else {
			platform.transform.position = Vector3.Lerp(platform.transform.position,pos1,movingSpeed*Time.deltaTime);
		}
	}

	public void trigger() {
		triggered = true;
	}

	public void unTrigger() {
		triggered = false;
	}
}
