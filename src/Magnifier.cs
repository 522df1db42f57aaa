/*
 * Sets anything entering this trigger to a fixed scale of 3.
 */
using UnityEngine;

public class Magnifier : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		other.gameObject.transform.localScale = new Vector3 (3, 3, 3);
	}
}
