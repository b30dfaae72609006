/*
 * Keeps the object on z = 0 every frame and rides along with any Plataforma-tagged object by
 * parenting to it while overlapping.
 */
using UnityEngine;

public class BoxMove : MonoBehaviour {

	void Start () {}

	void Update () {}

	void LateUpdate () {
		Vector3 newPosition = transform.position;
		newPosition.z = 0f;
		transform.position = newPosition;
    }
	void OnTriggerEnter (Collider col) {
		if (col.tag == "Plataforma") {
			gameObject.transform.parent = col.transform;
		}
	}
	
	void OnTriggerExit (Collider col) {
		if (col.tag == "Plataforma") {
			gameObject.transform.parent = null;
		}
	}
}
