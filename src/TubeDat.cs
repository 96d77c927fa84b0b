/*
 * Holds the network's lines and answers queries over them. Each line is an ordered station list
 * with a colour and a ring flag. The queries give all station names, the lines through a station,
 * a cached background material per line, and a route from a station in one direction with its
 * interchanges. Awake publishes the component through the static instance, which Target and
 * TubeExitTrigger read. Update also locks and hides the cursor every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TubeDat : MonoBehaviour {
	
	public static TubeDat instance;
	public List<MusicTrack> music = new List<MusicTrack>();
	/// <summary>
	/// Static, so each line's material is made once and reused for as long as the process runs; the
	/// keys are lowercased line names.
	/// </summary>
	static Dictionary<string, Material> stationBGMaterials = new Dictionary<string, Material>();

	public Material stationBGMaterialBase;

	public void Update () {
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	public Line[] lines;

	public string[] GetLines (string stationname) {
		stationname = stationname.ToLower ();

		var ll = new List<string> ();
		foreach (var l in lines) {
			if (l.Stations.Any (sn => { return sn.ToLower () == stationname; })) {
				ll.Add (l.Name);
			}
		}

		return ll.ToArray ();
	}

	/// <summary>
	/// Merges every line's stations, dropping exact-case duplicates, adds "Abandoned" if absent,
	/// and sorts; lines [X, Y] and [Y, Z] give [Abandoned, X, Y, Z].
	/// </summary>
	public  string[] StationList(){
		
		var response = new List<string>();
		foreach (var l in lines) {
			foreach (var sn in l.Stations) {
				if(!response.Contains(sn)){
					response.Add(sn);
				}
			}
		}
		
		if(!response.Contains("Abandoned")){
			response.Add("Abandoned");
		}

		response.Sort ();

		return response.ToArray();
	}

	void Awake () {
		instance = this;
	}

	public Material GetLineMaterial (string line) {
		line = line.ToLower ();
		// A name that matches no line makes First throw.
		var my_line_data = lines.First (l => { return l.Name.ToLower () == line; });

		Material my_material;
		if (stationBGMaterials.ContainsKey (line.ToLower ())) {
			my_material = stationBGMaterials [line.ToLower ()];
		} else {
			my_material = Object.Instantiate (stationBGMaterialBase);
			my_material.color = my_line_data.color;
			stationBGMaterials [line.ToLower ()] = my_material;
		}
		return my_material;
	}

	/// <summary>
	/// dir true keeps the stored order and false reverses it. A ring line is rotated to start at
	/// station, so [A,B,C,D] from C gives [C,D,A,B], or [C,B,A,D] reversed. Any other line is cut
	/// to run from station to its end, giving [C,D] or [C,B,A].
	/// </summary>
	public Line GetLineMap (string line, string station, bool dir) {
		
		var line_dat = lines.First (l => { return l.Name.ToLower () == line.ToLower (); });
		var res = new Line ();
		res.Name = line;
		res.ring = line_dat.ring;
		res.color = line_dat.color;
		var lss = line_dat.Stations.ToArray ();
		if (!dir)
			lss = lss.Reverse ().ToArray ();


		var posOfStart = System.Array.IndexOf (lss.Select(n=>n.ToLower()).ToArray(), station.ToLower ());
		if (line_dat.ring) {
			
			res.Stations = new string[lss.Length];
			for (var x = 0; x < lss.Length; x++) {
				var ind = (posOfStart + x) % res.Stations.Length;
				var n = lss [ind];
				res.Stations [x] = n;
			}

		} else {
			res.Stations = new string[lss.Length - posOfStart];
			for (var x = posOfStart; x < lss.Length; x++) {
				res.Stations [x - posOfStart] = lss [x];
			}
		}

		//find all connections
		res.Connections = new string[res.Stations.Length];
		res.ConnectionColors = new Color[res.Stations.Length];

		for (var cX = 0; cX < res.Stations.Length; cX++) {
			var s = res.Stations [cX];

			//tricky bit: find all lines in which this station exists
			var lsn = s.ToLower ();
			// Only the first other line in lines order that shares this station is kept; a station
			// with none leaves a null name and the default colour.
			var lineNames = lines.Where (ld => ld.Stations.Select (sn => sn.ToLower ()).Contains (lsn)).Select (ld => ld.Name);
			lineNames = lineNames.Where (n => n.ToLower () != line_dat.Name.ToLower ());

			if (lineNames.Count () > 0) {
				var connName = lineNames.ToArray () [0];
				res.Connections [cX] = connName;
				res.ConnectionColors [cX] = lines.First (ld => ld.Name == connName).color;
			}
		}


		return res;
	}

    [System.Serializable]
    public struct Line{
		public string Name;
		public bool ring;
		public Color color;
		public string[] Stations;
		public string[] Connections;
		public Color[] ConnectionColors;
	}
	[System.Serializable]
	public struct MusicTrack{
		public string Name;
		public AudioClip clip;
	}
}
