/*
 * Drives the player character. Each physics step applies joystick movement and a forward ray that
 * sets the pushing animation, unless finalAnimation takes over and walks the player right. Jump
 * and shoot are called from outside, groundDetection re-enables jumping, and flip sets which way
 * shots and the ray point.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerControl : MonoBehaviour {

	/* Control */
	public bool enableControl;

	/* Moving and Jumping */
	public float moveSpeed;
	public float jumpForce;
	private bool enableMoving;
	private bool enableJumping;
	private  bool facingRight;
	private Rigidbody2D body;
	public virtualJoystick joystick;
	public bool finalAnimation;

	/* Shooting and Pulling*/
	private int shootingDirection;
	public GameObject Lazer_1;
	public GameObject Lazer_2;
	private GameObject lazer;
	public GameObject portalGun;


	/* Animation */
	private Animator anim;

    /* Ray Cast */
    public Transform raycastPoint;
    private RaycastHit2D hit;
	public float distance;

	/* Sound Effect */
	private AudioSource soundEffect;
	public AudioClip jumpSound;
	public AudioClip shootSound;
	public AudioClip tele;
    void Start () {
		/* add the components into the player control for easier comand */
		body = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();

		// The sprite starts hidden until initialPlayer.initial turns it back on.
		GetComponent<SpriteRenderer> ().enabled = false;

		enableJumping = true;
		enableMoving = true;
		// The player starts facing left, so shots and the pull ray start aimed left.
		facingRight = false;
		shootingDirection = -1;
		soundEffect = GetComponent<AudioSource> ();
	}
	
	// using fixed update for more stable performance.
	void FixedUpdate () {
		// Movement and the ray stop while enableControl is false, which ladder and initialPlayer
		// both set.
		if (enableControl && !finalAnimation) {

						move ();

						pull ();

				}
		if (finalAnimation) {
						setShootingAnimationFalse();
						flip(1);
						// Walks right at 3 units per second with facing forced right, regardless
						// of enableControl.
						transform.Translate(new Vector3(3* Time.deltaTime,0,0));
						anim.SetBool("isWalking",true);
				}
	}

	public void teleport(){
		soundEffect.clip = tele;
		soundEffect.Play ();
	}

	/* update the raycast */
    private void pull() {

		// Keeps the ray from reporting the player's own collider at its start point. This is a
		// global physics setting, so it affects every 2D query.
		Physics2D.queriesStartInColliders = false;
        hit = Physics2D.Raycast(raycastPoint.position, raycastPoint.transform.right * shootingDirection, distance);
		// Only a grabbable-tagged object within distance turns the pushing animation on.
		if (hit.collider != null && hit.collider.gameObject.tag == "grabbable") {
			anim.SetBool ("isPushing", true);
		} else {
			anim.SetBool("isPushing",false);
		}
	}
	
	void OnDrawGizmos(){
		Gizmos.color = Color.green;
		Gizmos.DrawLine (raycastPoint.position, raycastPoint.position + raycastPoint.transform.right * shootingDirection * distance);
	}

	/* shooting the lazer to create portal */
	public void shoot(int index){
		anim.SetBool ("isShooting", true);
		soundEffect.clip = shootSound;
		soundEffect.Play ();
		if (index == 1) {
						lazer = Lazer_1;
				} else {
						lazer = Lazer_2;
				}
		GameObject shot = Instantiate (lazer);
		shot.transform.position = portalGun.transform.position;
		// Passes the current facing, -1 or 1, so the shot flies the way the player faces.
		shot.GetComponent<lazer>().initiate (shootingDirection);
	}

	public void jump(){
		if (enableJumping) {
			soundEffect.clip = jumpSound;
			soundEffect.Play ();
			// Cleared until enableJump runs, so a second jump waits for a ground collision.
			enableJumping = false;
			// jumpForce is scaled by 100, so a value of 5 pushes up with 500.
			body.AddForce(new Vector2(0,jumpForce*100));
			anim.SetBool("isJumping",true);
				}
	}
	
	private void move() { 
		// Any nonzero horizontal value moves at full moveSpeed, so the joystick sets only
		// direction, not pace.
		if (joystick.horizontal() > 0 || joystick.horizontal() < 0) {
			setShootingAnimationFalse();
			flip(joystick.horizontal());

			if (joystick.horizontal() > 0) {
					transform.Translate(new Vector3(moveSpeed * Time.deltaTime,0,0));
				} else {
					transform.Translate(new Vector3(-1*moveSpeed * Time.deltaTime,0,0));
				}
			anim.SetBool("isWalking",true);
		
		} else {

			anim.SetBool("isWalking",false);
		}
	}

	private void flip(float horizontal){
		// Mirrors the sprite by negating x scale only when input opposes the facing. For example,
		// facing left with input 0.5 turns right.
		if ((horizontal > 0 && !facingRight) || (horizontal < 0 && facingRight)) {
			facingRight = !facingRight;
			Vector3 flipping = body.transform.localScale;
			flipping.x *= -1;
			body.transform.localScale = flipping;
				}

		if (facingRight) {
			shootingDirection = 1;
				}
		else {
			shootingDirection = -1;
				}
	}

	public void enableJump(){
		anim.SetBool ("isJumping",false);
		enableJumping = true;
	}

	public void setShootingAnimationFalse() {
		anim.SetBool ("isShooting",false);
	}

}
