/*
 * Fills a line-map poster from a LineManager. The heading shows the station or the line name. Each
 * of the first Stations.Length labels gets a stop name and, where Connections holds a line, an
 * interchange tag coloured by that line; the remaining labels are hidden. Backgrounds take the
 * current line's material.
 */
using UnityEngine;

public class LinePoster : MonoBehaviour {
	public bool station; //false => line
	public bool direction;
	public TextMesh tm;
	public Renderer background;
	public TextMesh[] stationNames;
	public Renderer currentStationBackground;

	public void Set(LineManager lm){
		// In the saturn scene the colour is set on per-object material copies instead of sharing
		// the line material.
		bool saturn = Application.loadedLevelName.ToLower () == "saturn";
		// At the time zone station, entry 0 reads The Present and every other entry reads The
		// Future, both for stop names and for interchange tags.
		bool timezone = lm.StationName.ToLower () == "time zone";
		tm.text = station ? lm.StationName : lm.LineName;
		TubeDat td = TubeDat.instance;
		Material mat = td.GetLineMaterial (lm.LineName);
		TubeDat.Line tp = td.GetLineMap (lm.LineName, lm.StationName, direction);
		for (int i = 0; i < tp.Stations.Length; i++) {
			if(!timezone) {
				stationNames [i].text = tp.Stations [i];
			} else { //timezone
				stationNames [i].text = i == 0 ? "The Present" : "The Future";
			}
			stationNames [i].gameObject.SetActive (true);
			string interchange = tp.Connections[i];
			LinePosterLabel lpl = stationNames[i].GetComponent<LinePosterLabel>();
			// A null connection means the stop has no interchange, so its tag container is hidden.
			if(interchange != null) {
				lpl.transferContainer.SetActive(true);
				if(!timezone) {
					lpl.transferLabel.text = interchange;
				} else {
					lpl.transferLabel.text = i == 0 ? "The Present" : "The Future";
				}

				Material m = td.GetLineMaterial(interchange);
				if(saturn) {
					lpl.transferBG.material.color = m.color;
				} else {
					lpl.transferBG.sharedMaterial = m;
				}
			} else {
				lpl.transferContainer.SetActive(false);
			}
			if(saturn) {
				lpl.lineBG.material.color = mat.color;
			} else {
				lpl.lineBG.sharedMaterial = mat;
			}
		}
		// Hides labels past the line's length, so a shorter line leaves no stale names behind.
		for (int i = tp.Stations.Length; i < stationNames.Length; i++) {
			stationNames[i].gameObject.SetActive(false);
		}
		if(saturn) {
			background.material.color = mat.color;
		} else {
			background.sharedMaterial = mat;
		}
		if(saturn) {
			currentStationBackground.material.color = mat.color;
		} else {
			currentStationBackground.sharedMaterial = mat;
		}
	}
}
