/*
 * Carries a Player-tagged object along with this trigger. While attached, each frame adds this
 * transform's movement since the previous frame to that object's position.
 */
using UnityEngine;

public class CarriageTrigger : MonoBehaviour {
	private GameObject attached;
	private Vector3 oldpos;
	void Update () {
		if (attached == null) {
			return;
		}
		Vector3 pos = transform.position;
		Vector3 movement = pos - oldpos;
		attached.transform.position = attached.transform.position + movement;
		oldpos = pos;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag != "Player") {
			return;
		}
		Debug.Log ("ello" + other.name);
		attached = other.gameObject;
		// Resetting oldpos here keeps the first delta from including movement made before
		// attaching.
		oldpos = transform.position;
	}

	void OnTriggerExit(Collider other) {
		if (other.tag != "Player") {
			return;
		}
		Debug.Log ("bye" + other.name);
		attached = null;
	}
}
