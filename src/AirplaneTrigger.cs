/*
 * On collision, logs the other object and reports this object's name to OrbitController.
 */
using UnityEngine;

public class AirplaneTrigger : MonoBehaviour {

	public OrbitController oc;

	void OnCollisionEnter(Collision collision) {
		print ("BOOP" + collision.gameObject.name);
		oc.Trigger(transform.name);
	}
}
