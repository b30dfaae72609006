/*
 * Pushes the rigidbody forward each frame and pins z at 0.1 after movement.
 */
using UnityEngine;

public class BalaControl : MonoBehaviour {

	void Start () {}

	void Update () {
		rigidbody.AddForce(Vector3.forward * 50);
	}

	void LateUpdate () {
		Vector3 newPosition = transform.position;
		newPosition.z = 0.1f;
		transform.position = newPosition;
    }
}
