// The host's part for a station: builds its scene as the editor's would, with each field set as the
// inspector would, steps frames and gives input. Everything it prints comes from the scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Interchanges show in this data as names on two lines: Dunmore, Harbour, Cedar, Quarry and Time
/// Zone. So the three arrays hold 31 entries but 26 distinct names, and only Circle is marked ring.
/// </summary>
public static class Station {
	public static TubeDat.Line[] Lines = {
		new TubeDat.Line { Name = "North", color = new Color (0.8f, 0.1f, 0.1f), Stations = new[] {
			"Alder", "Birch", "Cedar", "Dunmore", "Elmfield", "Fernhill", "Granary", "Harbour", "Ivybridge", "Juniper", "Saturn" } },
		new TubeDat.Line { Name = "Circle", ring = true, color = new Color (0.9f, 0.8f, 0.1f), Stations = new[] {
			"Kestrel", "Dunmore", "Lantern", "Meadow", "Harbour", "Nettle", "Orchard", "Time Zone", "Quarry" } },
		new TubeDat.Line { Name = "East", color = new Color (0.1f, 0.3f, 0.9f), Stations = new[] {
			"Quarry", "Riverside", "Saltmarsh", "Tannery", "Upton", "Cedar", "Vale", "Willow", "Time Zone", "Yarrow", "Zenith" } },
	};

	/// <summary>
	/// Creates a named object, optionally under parent, adds one T and returns it. With T =
	/// Transform the result is a second Transform beside the one the GameObject constructor already
	/// made; callers here only use it to reach .gameObject or .transform, which lead to that first
	/// one.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null) where T : Component, new() {
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// Puts c's object at height 1 and hands c back for chaining. The stub Transform never composes
	/// through a parent, so a child must be placed here itself to stand where its parent does.
	/// </summary>
	static T At<T> (T c, float x, float z) where T : Component {
		c.transform.position = new Vector3 (x, 1, z);
		return c;
	}

	/// <summary>
	/// Serves as Engine.loader, so it runs at the end of the step that carries out a level load.
	/// name is not read: every level gets this same scene, and the level reaches the scripts only
	/// through Application.loadedLevelName, which the stub sets before calling the loader.
	/// </summary>
	public static void Build (string name) {
		var td = Add<TubeDat> ("TubeDat");
		td.lines = Lines;
		td.stationBGMaterialBase = new Material ();
		// One track per distinct station name, each with its own clip; Distinct keeps the five
		// interchanges from getting two.
		td.music = Lines.SelectMany (l => l.Stations).Distinct ().Select (s => new TubeDat.MusicTrack { Name = s, clip = new AudioClip () }).ToList ();

		var player = new GameObject ("FPSController") { tag = "Player", layer = 9 };
		player.AddComponent<CharacterController> ();
		player.AddComponent<FirstPersonController> ();
		var target = Add<Camera> ("FirstPersonCharacter", player).gameObject.AddComponent<Target> ();
		target.gameObject.tag = "MainCamera";
		target.gameObject.layer = 9;
		// UI starts inactive, and GameObject.Find skips objects not active in the hierarchy, so
		// its CheckList children can only be found while the checklist is open, as in Main.
		target.UI = new GameObject ("UI");
		target.UI.SetActive (false);
		target.checkList = new[] { Add<TextMesh> ("CheckList0", target.UI), Add<TextMesh> ("CheckList1", target.UI) };
		target.clickText = new GameObject ("ClickText");

		var lm = Add<LineManager> ("LineManager");
		lm.LineName = "";
		lm.td = td;
		lm.player = player;
		lm.entrance0 = At (Add<Transform> ("Entrance0"), 0, -10).gameObject;
		lm.entrance1 = At (Add<Transform> ("Entrance1"), 0, 10).gameObject;
		lm.musicSource = lm.gameObject.AddComponent<AudioSource> ();

		var sign = Add<LineSign> ("LineSign");
		sign.tm = Add<TextMesh> ("SignText", sign.gameObject);
		sign.background = sign.gameObject.AddComponent<Renderer> ();
		sign.direction = LineSign.Direction.UP;
		lm.lineSigns = new[] { sign };

		var title = Add<LineTitle> ("LineTitle");
		title.station = false;
		title.tm = Add<TextMesh> ("TitleText", title.gameObject);
		title.background = title.gameObject.AddComponent<Renderer> ();
		lm.lineTitles = new[] { title };

		var sash = Add<LineSash> ("LineSash");
		sash.background = sash.gameObject.AddComponent<Renderer> ();
		lm.lineSashes = new[] { sash };

		var poster = Add<LinePoster> ("LinePoster");
		poster.direction = true;
		poster.tm = Add<TextMesh> ("PosterText", poster.gameObject);
		poster.background = poster.gameObject.AddComponent<Renderer> ();
		poster.currentStationBackground = Add<Renderer> ("CurrentStation", poster.gameObject);
		// One label per stop of the longest line: North and East both have 11, so Stop0 to Stop10
		// are made and views with fewer stops must hide the rest.
		poster.stationNames = Enumerable.Range (0, Lines.Max (l => l.Stations.Length)).Select (i => {
			var label = Add<LinePosterLabel> ("Stop" + i, poster.gameObject);
			label.lineBG = label.gameObject.AddComponent<Renderer> ();
			label.transferContainer = new GameObject ("Transfer" + i);
			label.transferContainer.transform.parent = label.transform;
			label.transferLabel = label.transferContainer.AddComponent<TextMesh> ();
			label.transferBG = label.transferContainer.AddComponent<Renderer> ();
			return label.gameObject.AddComponent<TextMesh> ();
		}).ToArray ();
		lm.linePosters = new[] { poster };

		var pedastal = At (Add<PedastalScript> ("Pedastal"), 0, 5);
		pedastal.tm = Add<TextMesh> ("PedastalText", pedastal.gameObject);
		pedastal.background = pedastal.gameObject.AddComponent<Renderer> ();
		pedastal.buttonRenderer = Add<Renderer> ("Button", pedastal.gameObject);
		// Placed at (0, 1, 5) again because parents do not carry children along; its default unit
		// box spans z 4.5 to 5.5.
		var top = At (Add<Collider> ("PedastalTop", pedastal.gameObject), 0, 5);
		top.gameObject.tag = "pedastal";
		lm.pedastals = new[] { pedastal };

		var exit0 = At (Add<TubeExitTrigger> ("Exit0"), 0, -20);
		var exit1 = At (Add<TubeExitTrigger> ("Exit1"), 0, 20);
		exit1.direction = true;
		exit0.gameObject.AddComponent<Collider> ();
		exit1.gameObject.AddComponent<Collider> ();
		lm.exits = new[] { exit0, exit1 };
	}

	/// <summary>
	/// Frames of 0.1 s while the float counter stays below seconds: ten 0.1f steps sum to just
	/// above 1, so Run(1) plays ten frames.
	/// </summary>
	static void Run (float seconds) {
		for (float t = 0; t < seconds; t += 0.1f) {
			Engine.Step (0.1f);
		}
	}

	static string Text (string name) {
		return GameObject.Find (name).GetComponent<TextMesh> ().text;
	}

	static void Print (string heading) {
		Console.WriteLine ("== " + heading);
		Console.WriteLine ("sign: " + Text ("SignText") + "   title: " + Text ("TitleText"));
		foreach (var stop in GameObject.Find ("LinePoster").GetComponent<LinePoster> ().stationNames.Where (s => s.gameObject.activeSelf)) {
			var transfer = stop.GetComponent<LinePosterLabel> ().transferContainer;
			Console.WriteLine ("  " + stop.text + (transfer.activeSelf ? "  (change: " + transfer.GetComponent<TextMesh> ().text + ")" : ""));
		}
	}

	/// <summary>
	/// LoadLevel only records the level; Step(0) carries out the load at the end of its frame, and
	/// the scene's Awake and Start run in Run's first frame.
	/// </summary>
	public static void Main () {
		Engine.loader = Build;
		Application.LoadLevel ("Dunmore");
		Engine.Step (0);
		Run (1);
		Print (Application.loadedLevelName);

		var camera = GameObject.Find ("FirstPersonCharacter").transform;
		// One unit toward -z from the pedestal, at z 4, looking along +z with the untouched
		// rotation, so the pedestal top's box begins half a unit ahead.
		camera.position = GameObject.Find ("Pedastal").transform.position - Vector3.forward;
		Run (0.2f);
		Console.WriteLine ("facing the pedestal; click prompt shown: " + GameObject.Find ("ClickText").activeSelf);
		// The stub clears Input.down at the end of every step, so the button counts as pressed for
		// one frame only.
		Input.down.Add (0);
		Run (1);
		Console.WriteLine ("checklist:\n" + Text ("CheckList0") + Text ("CheckList1"));
		Input.down.Add (0);
		Run (0.5f);
		Console.WriteLine ("checklist open: " + camera.GetComponent<Target> ().UI.activeSelf + ", pedestal dead: " + GameObject.Find ("Pedastal").GetComponent<PedastalScript> ().dead);

		Run (2);
		GameObject.Find ("Exit1").SendMessage ("OnTriggerEnter", GameObject.Find ("FPSController").GetComponent<CharacterController> ());
		// Step(0) carries out any level load the trigger asked for and rebuilds the scene through
		// Build; the next step wakes the new scripts before Print reads them.
		Engine.Step (0);
		Engine.Step (0.1f);
		Print (Application.loadedLevelName);
		var player = GameObject.Find ("FPSController").transform.position;
		// Picks the entrance whose z equals the player's; First throws if the player stands at
		// neither.
		var entrance = new[] { "Entrance0", "Entrance1" }.First (e => GameObject.Find (e).transform.position.z == player.z);
		Console.WriteLine ("player put at " + entrance);
	}
}
