/*
 * Turns pointer events on a pad into two-axis input: down and drag store the scaled offset, up
 * zeroes it, and horizontal() and vertical() read it. OnDrag needs the image that Start caches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class virtualJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

	private Image bgImg;
	private Vector2 inputVector;

	void Start(){
		bgImg = GetComponent<Image> ();
	}

	/// <summary>
	/// The pointer's offset from the pad's centre, in pad radii and kept within length 1.
	/// </summary>
	public virtual void OnDrag(PointerEventData ped)
	{
		Vector2 pos = ped.position - (Vector2)bgImg.rectTransform.position;
		inputVector = new Vector2 (pos.x * 2 / bgImg.rectTransform.sizeDelta.x, pos.y * 2 / bgImg.rectTransform.sizeDelta.y);
		// With a 200 by 200 pad, a pointer 100 px right of and 100 px above the centre gives (1,
		// 1), of length 1.41, which becomes (0.71, 0.71).
		if (inputVector.magnitude > 1) {
			inputVector = inputVector.normalized;
		}
	}

	public virtual void OnPointerDown(PointerEventData ped)
	{
		OnDrag (ped);
	}

	public virtual void OnPointerUp(PointerEventData ped)
	{
		inputVector = new Vector2 (0,0);
	}

	public float horizontal(){
		return inputVector.x;
	}

	public float vertical(){
		return inputVector.y;
	}
}
