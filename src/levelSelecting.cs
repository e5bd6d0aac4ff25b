/*
 * A UI button that plays its click sound and loads the scene named by its level number as soon as
 * it is pressed. Releasing it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class levelSelecting : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private Image bgImg;
	public int level;


	public AudioClip click;
	private AudioSource audio;

	void Start(){
		audio = GetComponent<AudioSource> ();
		bgImg = GetComponent<Image> ();
	}
	
	public virtual void OnPointerDown(PointerEventData ped)
	{	
		audio.clip = click;
		audio.Play ();

		Application.LoadLevel (""+level);
	}

	public virtual void OnPointerUp(PointerEventData ped)
	{}
}
