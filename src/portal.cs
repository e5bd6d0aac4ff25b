using UnityEngine;

public class portal : MonoBehaviour {

	/* teleport */
	public float force;
	public float offset;
	public float lockTime;
	private GameObject collidingObject;
	private GameObject lockedPlayer;
		
	public GameObject wall;

	public bool isPortal_1;
	public bool isPortal_2;

	private GameObject portal_1;
	private GameObject portal_2;

	/// <summary>
	/// Runs inside Instantiate, before the caller calls attachWall, so the new portal has no wall
	/// yet during this step.
	/// </summary>
	void Awake() {
		destroyDuplicated ();
	}

	void Update() {
		updatePortal ();
		// A wall lets things pass only while both portals exist, and it is shut again once either
		// one is gone.
		if (GameObject.FindGameObjectWithTag ("portal_2") != null && GameObject.FindGameObjectWithTag ("portal_1") != null) {
			disableWall();
				} else {
			enableWall();
				}
	}

	public void attachWall(GameObject targetWall) {
		wall = targetWall;
	}

	public void disableWall(){
		wall.GetComponent<Collider2D> ().enabled = false;
	}

	public void enableWall() {
		wall.GetComponent<Collider2D> ().enabled = true;
	}

	private void updatePortal(){
		portal_1 = GameObject.FindGameObjectWithTag ("portal_1");
		portal_2 = GameObject.FindGameObjectWithTag ("portal_2");
	}

	/// <summary>
	/// Any collider that enters is moved and pushed, so it needs a Rigidbody2D.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision) {

		/* get the two portals and compare to make the teleportation */
		collidingObject = collision.gameObject;
		if (isPortal_1 && portal_2 != null) {
						// The exit point is offset units behind the other portal's right axis, and
						// the push goes the same way so the object does not land straight back in
						// that portal.
						Vector3 teleport = portal_2.transform.position - portal_2.transform.right * offset;
						teleport.z = 0;
						collidingObject.transform.position = teleport;
						collidingObject.GetComponent<Rigidbody2D>().AddForce(- portal_2.transform.right * force);
						lockPlayer();
				}

		if (isPortal_2 && portal_1 != null) {
						Vector3 teleport = portal_1.transform.position - portal_1.transform.right * offset;
						teleport.z = 0;
						collidingObject.transform.position = teleport;
						collidingObject.GetComponent<Rigidbody2D>().AddForce( - portal_1.transform.right * force);
						lockPlayer();
				}
		}

	/// <summary>
	/// Disabling playerControl stops FixedUpdate input for lockTime seconds after a teleport.
	/// </summary>
	public void lockPlayer() {
		if (collidingObject.tag == "Player") {
						lockedPlayer = collidingObject;

						collidingObject.GetComponent<playerControl> ().teleport ();

						collidingObject.GetComponent<playerControl> ().enabled = false;

						collidingObject.GetComponent<Animator> ().SetBool ("isWalking",false);

						Invoke ("playerEnable", lockTime);
				}
	}

	void playerEnable(){
		if (lockedPlayer != null) {
			lockedPlayer.GetComponent<playerControl> ().enabled = true;
			lockedPlayer = null;
		}
	}

	/// <summary>
	/// A portal that goes within lockTime gives the locked player control back then.
	/// </summary>
	void OnDestroy(){
		playerEnable ();
	}

	/* this method is to tag the portal into differnet tag first to avoid destroy the new one and then identify and destroy the old portal*/
	private void destroyDuplicated(){
		if (isPortal_1) {
				gameObject.tag = "temp";
				updatePortal();
				if (portal_1 != null) {
					portal_1.GetComponent<portal>().detachWall();
						}
				gameObject.tag = "portal_1";
				}
		if (isPortal_2) {
				gameObject.tag = "temp";
				updatePortal();
				if (portal_2 != null) {
					portal_2.GetComponent<portal>().detachWall();
						}
				gameObject.tag = "portal_2";
				}
	}

	/// <summary>
	/// The wall's collider is turned back on before the portal goes, and this script stops so its
	/// last Update cannot turn it off again.
	/// </summary>
	public void detachWall(){
		wall.GetComponent<Collider2D> ().enabled = true;
		enabled = false;
		Destroy (gameObject);
	}
}
