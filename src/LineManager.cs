/*
 * Drives one station scene. On Start it takes the scene name as the station, switches to the
 * station's first line if LineName isn't listed there, places the player at a matching entrance
 * and starts that station's music. Whenever LineName or StationName changes, Update passes this
 * manager to each assigned poster, title, sash, sign, exit and pedestal through their Set methods.
 * Those read lm.LineName and lm.StationName, so both fields must be final before SetLineInfo runs.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Linq;

public class LineManager : MonoBehaviour {
	public string LineName;
	public string StationName;
	private string oldLineName;
	private string oldStationName;
	public LinePoster[] linePosters;
	public LineTitle[] lineTitles;
	public LineSash[] lineSashes;
	public LineSign[] lineSigns;
	public PedastalScript[] pedastals;
	public TubeExitTrigger[] exits;
	public TubeDat td;
	public GameObject player;
	public GameObject entrance0;
	public GameObject entrance1;
	public AudioSource musicSource;

	/// <summary>
	/// Pins the player to the entrance every frame for about half a second, overriding any
	/// movement, and then ends.
	/// </summary>
	System.Collections.IEnumerator InitFollow(Transform entrance){
		float t = 0;
		while (t < 0.5f){
			player.transform.position = entrance.position;
			t += Time.deltaTime;
			yield return 0;
		}
	}

	// Use this for initialization
	void Start () {
		StationName = Application.loadedLevelName;
		string[] lines = td.GetLines (StationName);
		if (!lines.Any (ln => ln.ToLower() == LineName.ToLower())) {
			LineName = lines [0];
		}
		TubeDat.Line up = td.GetLineMap (LineName, StationName, false);
		TubeDat.Line down = td.GetLineMap (LineName, StationName, true);
		if (entrance1 == null) { //no second arm
			entrance1 = entrance0;
		}
		// An arrival line matching the up map (direction false), whose second station is the
		// previous station, means entering at entrance1; a match on the down map uses entrance0.
		// If neither matches, the player keeps the position the scene gave it.
		if (TubeExitTrigger.fromLine.ToLower () == up.Name.ToLower () &&
		    up.Stations.Length > 1 && up.Stations[1].ToLower() == TubeExitTrigger.fromStation.ToLower()) {
			player.transform.position = entrance1.transform.position;
			player.transform.rotation = entrance1.transform.rotation;
			StartCoroutine ("InitFollow", entrance1.transform);
		} else if (TubeExitTrigger.fromLine.ToLower () == down.Name.ToLower () &&
		           down.Stations.Length > 1 && down.Stations[1].ToLower() == TubeExitTrigger.fromStation.ToLower()) {
			player.transform.position = entrance0.transform.position;
			player.transform.rotation = entrance0.transform.rotation;
			StartCoroutine ("InitFollow", entrance0.transform);
		}
		if (musicSource != null) {

			// First needs a music entry whose name matches the station regardless of case, and
			// throws if there is none.
			TubeDat.MusicTrack mt = td.music.First(mt2 => mt2.Name.ToLower() == StationName.ToLower());
			musicSource.clip = mt.clip;

			musicSource.Play();
			// Calling Update here applies the line info at once rather than on the first frame.
			Update();
		}
	}

	void SetLineInfo() {
		foreach (LinePoster lp in linePosters) {
			if(lp == null) continue;
			lp.Set(this);
		}
		foreach (LineTitle lt in lineTitles) {
			if(lt == null) continue;
			lt.Set(this);
		}
		foreach (LineSash ls in lineSashes) {
			if(ls == null) continue;
			ls.Set(this);
		}
		foreach (LineSign lsgn in lineSigns) {
			if(lsgn == null) continue;
			lsgn.Set(this);
		}
		foreach (TubeExitTrigger tet in exits) {
			if(tet == null) continue;
			tet.Set(this);
		}
		foreach (PedastalScript ped in pedastals) {
			if(ped == null) continue;
			ped.Set(this);
		}
	}

	// Update is called once per frame
	void Update () {
		if (LineName != oldLineName || StationName != oldStationName) {
			SetLineInfo();
			oldLineName = LineName;
			oldStationName = StationName;
		}
	}
}
