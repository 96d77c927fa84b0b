/*
 * Any trigger entry swaps the first-person rig for the orbit view and resets the globe's rotation.
 */
using UnityEngine;

public class AirplaneTriggerScript : MonoBehaviour {
	public GameObject fps;
	public GameObject orbit;

	void OnTriggerEnter(){
		fps.SetActive (false);
		orbit.SetActive (true);
		orbit.GetComponent<OrbitController> ().Reset ();
	}
}
