/*
 * An on-screen button whose flags pick what a press does: shoot either lazer, jump, start the menu
 * by sliding the level selector and title, reload the level, or return to the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class virtualButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private Image bgImg;
	public GameObject player;
	public bool isJump;
	public bool isPink;
	public bool isBlue;
	public bool isStartButton;
	public bool isGoBack;
	public bool isReplay;

	public GameObject words;

	public GameObject levelSelecting;
	public GameObject title;
	public AudioClip click;
	private AudioSource audio;
 
	void Start(){

		audio = GetComponent<AudioSource> ();
		bgImg = GetComponent<Image> ();
	}

	void playMusic(){
		audio.clip = click;
		audio.Play ();
	}
	
	public virtual void OnPointerDown(PointerEventData ped)
	{

		// Each flag is checked on its own, so a button with several flags set does all of them in
		// this order.
		if (isPink) {
			player.GetComponent<playerControl>().shoot(2);
		}
		if (isBlue) {
			player.GetComponent<playerControl>().shoot(1);
		}

		if (isStartButton) {
			GameObject.FindGameObjectWithTag("bgm").GetComponent<AudioSource>().Play();
			// The level selector and title move through verticalPlatform, and then the start
			// button hides itself.
			levelSelecting.GetComponent<verticalPlatform>().trigger();
			title.GetComponent<verticalPlatform>().trigger();
			words.SetActive(false);
			gameObject.SetActive(false);
		}

		if (isReplay) {
			playMusic();
			Application.LoadLevel(Application.loadedLevel);
		}

		if (isGoBack) {
			playMusic();
			Application.LoadLevel("Menu");
		}


		if (isJump) {
			player.GetComponent<playerControl>().jump();
		}
	}

	public virtual void OnPointerUp(PointerEventData ped)
	{}
}
