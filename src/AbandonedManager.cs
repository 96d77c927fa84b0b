/*
 * When the scene starts, moves the object named FPSController to one of the startPoints. The point
 * is chosen from the station and line recorded on TubeExitTrigger.
 */
using UnityEngine;

public class AbandonedManager : MonoBehaviour {
	public GameObject[] startPoints;
	
	void Put(GameObject go, int location){
		go.transform.position = startPoints [location].transform.position;
		go.transform.rotation = startPoints [location].transform.rotation;
	}

	// Use this for initialization
	void Start () {
		GameObject player = GameObject.Find ("FPSController");
		// The comparisons ignore case: from hospital, the upper line uses index 0 and any other
		// line uses 1; from elsewhere, upper uses 3 and anything else uses 2.
		if (TubeExitTrigger.fromStation.ToLower () == "hospital") {
			if (TubeExitTrigger.fromLine.ToLower () == "upper")
				Put (player, 0);
			else
				Put (player, 1);
		} else {
			if (TubeExitTrigger.fromLine.ToLower () == "upper")
				Put (player, 3);
			else
				Put (player, 2);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
