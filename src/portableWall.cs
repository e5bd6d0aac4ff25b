using UnityEngine;

public class portableWall : MonoBehaviour {
	/* portable wall is a script that could be attached into a wall and is able to switch the portal on the wall */

	public GameObject portal_1;
	public GameObject portal_2;
	public GameObject directionMark;

	/// <summary>
	/// Holds only the last portal this wall made.
	/// </summary>
	private GameObject _portal;

	private bool hasPortal;

	void Start(){
		hasPortal = false;
		portal_1.SetActive (false);
		portal_2.SetActive (false);
		directionMark.SetActive (false);
	}

	/// <summary>
	/// The template child is cloned at its own place, so the template can stay inactive.
	/// </summary>
	public void generatePortal_1(){
		check ();

		_portal = Instantiate (portal_1);
		_portal.transform.position = portal_1.transform.position;
		_portal.GetComponent<portal> ().attachWall (gameObject);


		_portal.SetActive (true);
	}

	public void generatePortal_2(){
		check ();

		_portal = Instantiate (portal_2);
		_portal.transform.position = portal_2.transform.position;
		_portal.GetComponent<portal> ().attachWall (gameObject);

		_portal.SetActive (true);
	}

	/// <summary>
	/// Destroys this wall's previous portal, whichever colour it was, so a wall never holds two
	/// portals.
	/// </summary>
	private void check(){
		if (hasPortal) {
			Destroy (_portal);
			hasPortal = false;
				}
		hasPortal = true;
	}
}
