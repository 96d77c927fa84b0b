/*
 * Sound and boarding hooks for a train. The door methods start coroutines that play the open or
 * close clip on each door source in array order, pausing a random 0.1–0.3 s between sources. The
 * engine methods start and stop the engine source, and DoorFullyOpen hands this train to the
 * PedestrianManager.
 */
using UnityEngine;
using System.Collections;

public class TrainSounds : MonoBehaviour {

	public AudioClip openClip;
	public AudioClip closeClip;

	public GameObject[] inLocations;
	public GameObject[] outLocations;
	public GameObject[] midLocations;
	public PedestrianManager pm;

	public AudioSource EnginesSource;

	public AudioSource[] doorSfxSource;


	IEnumerator OpenDoors () {
		foreach (var ss in doorSfxSource) {
			ss.clip = openClip;
			ss.Play ();
			yield return new WaitForSeconds (Random.Range (0.1f, 0.3f));
		}
	}

	IEnumerator CloseDoors () {
		foreach (var ss in doorSfxSource) {
			ss.clip = closeClip;
			ss.Play ();
			yield return new WaitForSeconds (Random.Range (0.1f, 0.3f));
		}
	}

	public void DoorOpen () {
		StartCoroutine ("OpenDoors");

	}

	public void DoorFullyOpen () {
		pm.AllAboard (this);

	}

	public void DoorClose () {
		StartCoroutine ("CloseDoors");

	}

	public void EnginesOn () {
		EnginesSource.Play ();
	}

	public void EnginesOff () {
		EnginesSource.Stop ();
	}

	void Update () {

	}
}
