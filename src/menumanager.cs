/*
 * Outside the final scene, this fixes the screen resolution and aspect and loads the Menu scene
 * after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class menumanager : MonoBehaviour {
	public bool isFinalScene;

	void Start () {
		if(!isFinalScene){
			Screen.SetResolution (1280,800, true, 60);
			Camera.main.aspect = 1.78f;
			Invoke ("loading",2f);
		}
	}
	public void loading(){
		Application.LoadLevel ("Menu");
	}
}
