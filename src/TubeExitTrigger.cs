/*
 * Sends the player to the next station's scene. Set takes index 1 of the route in direction, or of
 * the opposite route when the station ends the line that way. Entering the trigger records the
 * origin in the static fields and loads the scene named targetStation.
 */
using UnityEngine;

public class TubeExitTrigger : MonoBehaviour {

	public bool direction = false;
	public string targetStation;
	public string line;
	public string stationOverride = System.String.Empty;

	/// <summary>
	/// Static, so the values remain readable after the level load.
	/// </summary>
	public static string fromStation = "";
	public static string fromLine = "";

	public void Set (LineManager lm) {
		var td = TubeDat.instance;
		var ld = td.GetLineMap (lm.LineName, lm.StationName, direction);
		line = lm.LineName;
		if (ld.Stations.Length > 1) {
			
			targetStation = ld.Stations [1];
		} else {
			ld = td.GetLineMap (lm.LineName, lm.StationName, !direction);
			if (ld.Stations.Length > 1) {
				
				targetStation = ld.Stations [1];
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" && Time.timeSinceLevelLoad > 2) {
			Debug.Log ("new scene "+targetStation);
			fromStation = stationOverride.Length > 0 ? stationOverride : Application.loadedLevelName;
			fromLine = line;
			Application.LoadLevel ( targetStation);

		}
	}

}
