/*
 * Offers a public call that destroys the object this script is attached to.
 */
using UnityEngine;

public class destroy : MonoBehaviour {
	public void delete(){
		Destroy (gameObject);
	}
}
