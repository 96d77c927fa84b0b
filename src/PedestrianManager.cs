using UnityEngine;

/// <summary>
/// Holds the passengers waiting on the platform and sends them aboard a train.
/// </summary>
public class PedestrianManager : MonoBehaviour {
	public GameObject[] waiting;

	/// <summary>
	/// Each passenger goes to one of the train's inLocations in turn.
	/// </summary>
	public void AllAboard (TrainSounds train) {
		for (int i = 0; i < waiting.Length; i++) {
			waiting [i].transform.position = train.inLocations [i % train.inLocations.Length].transform.position;
		}
	}
}
