/*
 * Set takes the second entry of the line map in the chosen direction as the target scene, using
 * the opposite direction if that map has one entry or fewer. A Player entering after the first
 * second records this scene and line on TubeExitTrigger, then loads the target.
 */
using UnityEngine;

public class GotoTrigger : MonoBehaviour {
	public bool direction;
	public string targetStation;
	public string line;

	public void Set(LineManager lm) {
		TubeDat td = TubeDat.instance;
		TubeDat.Line tp = td.GetLineMap (lm.LineName, lm.StationName, direction);
		line = lm.LineName;
		if(tp.Stations.Length > 1)
			targetStation = tp.Stations [1];
		else {
			tp = td.GetLineMap(lm.LineName, lm.StationName, !direction);
			if(tp.Stations.Length > 1)
				targetStation = tp.Stations [1];
		}
	}

	void OnTriggerEnter(Collider other) {
		// Entries during the first second after the level loads are ignored.
		if (other.tag == "Player" && Time.timeSinceLevelLoad > 1.0f) {
			Debug.Log("new scene " + targetStation);
			TubeExitTrigger.fromStation = Application.loadedLevelName;
			TubeExitTrigger.fromLine = line;
			Application.LoadLevel(targetStation);
		}
	}
}
