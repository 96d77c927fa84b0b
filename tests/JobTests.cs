/*
 * Each test loads a scene through Engine.loader, either the example station from Station.Build or
 * a small scene built in place. It plays that scene in 0.1 s frames, feeds input through
 * Input.down, Input.axes and SendMessage calls for trigger and collision events, then checks the
 * scripts' state and text. Load plays one zero-length frame that clears the old scene and builds
 * the new one at its end, so the new scripts' Awake and Start only run on the following Step; that
 * is why most tests step once more before asserting. Objects made after Load wake the same way, on
 * the next frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The jobs of ../shared/JOBS.md, each played through the engine stand-in as the game plays it.
/// The engine is static, so each test starts from cleared saves, input and origin.
/// </summary>
public class JobTests {
	/// <summary>
	/// Time is left alone, so Time.time keeps growing across tests; only timeSinceLevelLoad
	/// restarts, at each load.
	/// </summary>
	public JobTests () {
		PlayerPrefs.DeleteAll ();
		TubeExitTrigger.fromStation = TubeExitTrigger.fromLine = "";
		Target.busy = false;
		Input.down.Clear ();
		Input.axes.Clear ();
		Application.quit = false;
	}

	/// <summary>
	/// Loads a level through the example's station builder, or through scene where given.
	/// </summary>
	static void Load (string level, Action<string> scene = null) {
		Engine.loader = scene ?? Station.Build;
		Application.LoadLevel (level);
		Engine.Step (0);
	}

	static void Run (float seconds) {
		for (float t = 0; t < seconds; t += 0.1f) {
			Engine.Step (0.1f);
		}
	}

	static T Find<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	static GameObject At (string name, float x, float z) {
		return new GameObject (name) { transform = { position = new Vector3 (x, 1, z) } };
	}

	/// <summary>
	/// The frame after the message lets any level load the trigger requested take place at that
	/// frame's end, so loadedLevelName can be checked at once.
	/// </summary>
	static void Enter (string trigger) {
		GameObject.Find (trigger).SendMessage ("OnTriggerEnter", Find<CharacterController> ("FPSController"));
		Engine.Step (0.1f);
	}

	/// <summary>
	/// button is a button name, a KeyCode or a mouse button number; it stays down for this one
	/// frame only, since each step clears Input.down.
	/// </summary>
	static void Click (object button) {
		Input.down.Add (button);
		Engine.Step (0.1f);
	}

	/// <summary>
	/// Puts the camera one unit toward -z from the object; with its rotation untouched it looks
	/// along +z straight at it, and two frames let the scripts react.
	/// </summary>
	static void Face (string name) {
		GameObject.Find ("FirstPersonCharacter").transform.position = GameObject.Find (name).transform.position - Vector3.forward;
		Run (0.2f);
	}

	/// <summary>
	/// Lookups ignore case, so "dunmore" and "north" find the capitalised entries. From Harbour
	/// northward the only interchange is Harbour itself, with Circle. Each line's material is a
	/// copy of the base, reused on later calls. The 31 line entries hold 26 distinct names, so the
	/// 27th station, sorting first, is Abandoned.
	/// </summary>
	[Fact]
	public void LineDataGivesStopsInterchangesMaterialsAndStations () {
		Load ("Dunmore");
		Engine.Step (0.1f);
		var td = TubeDat.instance;
		Assert.Equal (new[] { "North", "Circle" }, td.GetLines ("dunmore"));
		var ahead = td.GetLineMap ("North", "Harbour", true);
		Assert.Equal (new[] { "Harbour", "Ivybridge", "Juniper", "Saturn" }, ahead.Stations);
		Assert.Equal (new[] { "Circle", null, null, null }, ahead.Connections);
		Assert.Equal (Station.Lines [1].color, ahead.ConnectionColors [0]);
		var north = td.GetLineMaterial ("north");
		Assert.Same (north, td.GetLineMaterial ("North"));
		Assert.NotSame (td.stationBGMaterialBase, north);
		Assert.Equal (Station.Lines [0].color, north.color);
		var stations = td.StationList ();
		Assert.Equal (27, stations.Length);
		Assert.Equal ("Abandoned", stations [0]);
		Assert.Equal (stations.OrderBy (s => s), stations);
	}

	/// <summary>
	/// Circle backward from Dunmore, at index 1, passes Kestrel, wraps to Quarry at the end and
	/// goes on until all nine stops are listed once. North backward from index 3 stops at Alder,
	/// and forward from Saturn, its last stop, gives Saturn alone.
	/// </summary>
	[Fact]
	public void RingWrapsRoundWhileALineStopsAtItsEnd () {
		Load ("Dunmore");
		Engine.Step (0.1f);
		var td = TubeDat.instance;
		Assert.Equal (new[] { "Dunmore", "Kestrel", "Quarry", "Time Zone", "Orchard", "Nettle", "Harbour", "Meadow", "Lantern" }, td.GetLineMap ("Circle", "dunmore", false).Stations);
		Assert.Equal (new[] { "Dunmore", "Cedar", "Birch", "Alder" }, td.GetLineMap ("North", "Dunmore", false).Stations);
		Assert.Equal (new[] { "Saturn" }, td.GetLineMap ("North", "Saturn", true).Stations);
	}

	/// <summary>
	/// Arriving from Elmfield, the stop after Dunmore on North, puts the player at Entrance0 (z
	/// -10). The hold still pulls them back after four frames and has let go by the eighth, so a
	/// moved player then stays moved.
	/// </summary>
	[Fact]
	public void ArrivalHoldsThePlayerAtTheEntrancePlaysMusicAndFillsTheSigns () {
		TubeExitTrigger.fromLine = "North";
		TubeExitTrigger.fromStation = "Elmfield";
		Load ("Dunmore");
		Engine.Step (0.1f);
		var player = GameObject.Find ("FPSController").transform;
		var entrance = GameObject.Find ("Entrance0").transform.position;
		player.position = Vector3.zero;
		Run (0.3f);
		Assert.Equal (entrance, player.position);
		Run (0.3f);
		player.position = Vector3.zero;
		Run (0.1f);
		Assert.Equal (Vector3.zero, player.position);
		var lm = Find<LineManager> ("LineManager");
		Assert.True (lm.musicSource.isPlaying);
		Assert.Same (lm.td.music.First (t => t.Name == "Dunmore").clip, lm.musicSource.clip);
		Assert.Equal ("▲Dunmore▲", Find<TextMesh> ("SignText").text);
		Assert.Equal ("North", Find<TextMesh> ("TitleText").text);
		// A LineName changed on the running manager is picked up in the next frame.
		lm.LineName = "Circle";
		Engine.Step (0.1f);
		Assert.Equal ("Circle", Find<TextMesh> ("TitleText").text);
		Assert.Same (TubeDat.instance.GetLineMaterial ("Circle"), Find<Renderer> ("LineSash").sharedMaterial);
	}

	/// <summary>
	/// Cedar is the stop before Dunmore on North, so arriving from it, matched regardless of case,
	/// puts the player at Entrance1 (z +10). From Kestrel on Circle, or from Alder, the player
	/// stays at the origin where the new GameObject put them.
	/// </summary>
	[Theory]
	[InlineData ("north", "CEDAR", "Entrance1")]
	[InlineData ("Circle", "Kestrel", null)]
	[InlineData ("North", "Alder", null)]
	public void ArrivalEntranceFollowsTheDirectionOfTheStopLeft (string line, string station, string entrance) {
		TubeExitTrigger.fromLine = line;
		TubeExitTrigger.fromStation = station;
		Load ("Dunmore");
		Engine.Step (0.1f);
		var expected = entrance == null ? Vector3.zero : GameObject.Find (entrance).transform.position;
		Assert.Equal (expected, GameObject.Find ("FPSController").transform.position);
	}

	/// <summary>
	/// A name no line has is replaced by Harbour's first line, North, which is listed first in
	/// Station.Lines; "circle" names a real line regardless of case and is kept as written.
	/// </summary>
	[Fact]
	public void UnknownLineFallsBackToTheStationsFirstLine () {
		Load ("Harbour");
		Find<LineManager> ("LineManager").LineName = "Nowhere";
		Engine.Step (0.1f);
		Assert.Equal ("North", Find<LineManager> ("LineManager").LineName);
		Load ("Harbour");
		Find<LineManager> ("LineManager").LineName = "circle";
		Engine.Step (0.1f);
		Assert.Equal ("circle", Find<LineManager> ("LineManager").LineName);
	}

	/// <summary>
	/// North forward from Cedar, at index 2, gives nine stops, so Stop9 and Stop10 of the eleven
	/// labels are hidden. Cedar carries an East badge, while Elmfield, label 2, has no interchange.
	/// </summary>
	[Fact]
	public void PosterShowsTheStopsAheadWithTheirBadgesAndHidesLeftovers () {
		Load ("Cedar");
		Engine.Step (0.1f);
		var poster = Find<LinePoster> ("LinePoster");
		Assert.Equal ("North", poster.tm.text);
		Assert.Equal (new[] { "Cedar", "Dunmore", "Elmfield", "Fernhill", "Granary", "Harbour", "Ivybridge", "Juniper", "Saturn" },
			poster.stationNames.Where (s => s.gameObject.activeSelf).Select (s => s.text));
		var cedar = poster.stationNames [0].GetComponent<LinePosterLabel> ();
		Assert.Equal ("East", cedar.transferLabel.text);
		Assert.Same (TubeDat.instance.GetLineMaterial ("East"), cedar.transferBG.sharedMaterial);
		Assert.Same (TubeDat.instance.GetLineMaterial ("North"), cedar.lineBG.sharedMaterial);
		Assert.False (poster.stationNames [2].GetComponent<LinePosterLabel> ().transferContainer.activeSelf);
		Assert.False (poster.stationNames [9].gameObject.activeSelf);
	}

	/// <summary>
	/// With Alder visited, its checklist entry, second after Abandoned in the sorted list, reads
	/// The Past here; unvisited entries show only their number.
	/// </summary>
	[Fact]
	public void TimeZoneShowsThePresentTheFutureAndThePast () {
		Target.Visit ("Alder");
		Load ("Time Zone");
		Engine.Step (0.1f);
		var stops = Find<LinePoster> ("LinePoster").stationNames;
		Assert.Equal (new[] { "The Present", "The Future" }, stops.Take (2).Select (s => s.text));
		Assert.Equal ("The Future", stops [1].GetComponent<LinePosterLabel> ().transferLabel.text);
		Click ("inventory");
		Assert.StartsWith ("1\n2 The Past\n3\n", GameObject.Find ("FirstPersonCharacter").GetComponent<Target> ().checkList [0].text);
	}

	/// <summary>
	/// Same colour as the North material but a separate object, on the sash and on the sign.
	/// </summary>
	[Fact]
	public void SaturnTintsItsOwnCopyInsteadOfSharingTheLineMaterial () {
		Load ("Saturn");
		Engine.Step (0.1f);
		var north = TubeDat.instance.GetLineMaterial ("North");
		var sash = Find<LineSash> ("LineSash").background.sharedMaterial;
		Assert.NotSame (north, sash);
		Assert.Equal (north.color, sash.color);
		Assert.NotSame (north, Find<LineSign> ("LineSign").background.sharedMaterial);
	}

	/// <summary>
	/// After about 1.5 s the exit does nothing yet. Half a second later the same entry loads
	/// Elmfield, the next North stop in Exit1's direction, and records the origin.
	/// </summary>
	[Fact]
	public void ExitAfterItsGuardTimeLoadsTheNextStopAndRecordsTheOrigin () {
		Load ("Dunmore");
		Run (1.5f);
		Assert.Equal ("Elmfield", Find<TubeExitTrigger> ("Exit1").targetStation);
		Enter ("Exit1");
		Assert.Equal ("Dunmore", Application.loadedLevelName);
		Run (0.5f);
		Enter ("Exit1");
		Assert.Equal ("Elmfield", Application.loadedLevelName);
		Assert.Equal ("Dunmore", TubeExitTrigger.fromStation);
		Assert.Equal ("North", TubeExitTrigger.fromLine);
	}

	/// <summary>
	/// At the North terminus Exit1 targets Juniper, the stop before it; with stationOverride set,
	/// the origin recorded is the override rather than Saturn.
	/// </summary>
	[Fact]
	public void ExitAtATerminusAimsTheOtherWayAndRecordsTheStationOverride () {
		Load ("Saturn");
		Run (2.1f);
		var exit = Find<TubeExitTrigger> ("Exit1");
		Assert.Equal ("Juniper", exit.targetStation);
		GameObject.Find ("Exit1").SendMessage ("OnTriggerEnter", At ("Dog", 0, 0).AddComponent<Collider> ());
		exit.stationOverride = "Abandoned";
		Enter ("Exit1");
		Assert.Equal ("Juniper", Application.loadedLevelName);
		Assert.Equal ("Abandoned", TubeExitTrigger.fromStation);
	}

	/// <summary>
	/// The trigger is added after Load, so it wakes in Run's first frame; entering after about 0.9
	/// s does nothing, while entering after about 1.1 s loads Birch.
	/// </summary>
	[Fact]
	public void GotoTriggerLoadsItsStationAfterOneSecond () {
		Load ("Dunmore");
		var go = new GameObject ("Goto").AddComponent<GotoTrigger> ();
		go.targetStation = "Birch";
		go.line = "North";
		Run (0.9f);
		Enter ("Goto");
		Assert.Equal ("Dunmore", Application.loadedLevelName);
		Run (0.2f);
		Enter ("Goto");
		Assert.Equal ("Birch", Application.loadedLevelName);
		Assert.Equal ("Dunmore", TubeExitTrigger.fromStation);
		Assert.Equal ("North", TubeExitTrigger.fromLine);
	}

	/// <summary>
	/// From z 2.5 the forward ray would first meet the pedestal top's unit box at z 4.5, two units
	/// off, and no prompt shows. Face moves the camera to z 4, half a unit off, and the prompt
	/// appears. The visit is saved only after a delay; Dunmore is fifth in the sorted list, after
	/// Abandoned, Alder, Birch and Cedar.
	/// </summary>
	[Fact]
	public void ClickingTheLitPedestalVisitsItsStationAndKillsIt () {
		Load ("Dunmore");
		Engine.Step (0.1f);
		var target = Find<Target> ("FirstPersonCharacter");
		var pedastal = Find<PedastalScript> ("Pedastal");
		GameObject.Find ("FirstPersonCharacter").transform.position = new Vector3 (0, 1, 2.5f);
		Run (0.2f);
		Assert.False (target.clickText.activeSelf);
		Face ("Pedastal");
		Assert.True (target.clickText.activeSelf);
		Assert.Equal (Color.red, pedastal.buttonRenderer.material.GetColor ("_Emission"));
		Click (0);
		Assert.True (target.UI.activeSelf);
		Assert.False (Find<CharacterController> ("FPSController").enabled);
		Assert.False (Find<FirstPersonController> ("FPSController").enabled);
		Assert.DoesNotContain ("Dunmore", target.checkList [0].text);
		Run (0.6f);
		Assert.True (Target.Visited ("Dunmore"));
		Assert.Contains ("\n5 Dunmore\n", target.checkList [0].text);
		Click (0);
		Run (0.2f);
		Assert.False (target.UI.activeSelf);
		Assert.True (pedastal.dead);
		Assert.Equal (Color.gray, pedastal.buttonRenderer.material.color);
		Assert.True (Find<FirstPersonController> ("FPSController").enabled);
	}

	/// <summary>
	/// The saved visit is matched regardless of case, so the pedestal is dead from the start and a
	/// click opens nothing.
	/// </summary>
	[Fact]
	public void PedestalOfAVisitedStationStartsDead () {
		Target.Visit ("dunmore");
		Load ("Dunmore");
		Face ("Pedastal");
		Click (0);
		Assert.True (Find<PedastalScript> ("Pedastal").dead);
		Assert.False (Find<Target> ("FirstPersonCharacter").UI.activeSelf);
	}

	/// <summary>
	/// The checklist spans two text meshes; the second ends with entries 26 and 27, where Zenith,
	/// last alphabetically, shows as visited. While it is open a pedestal click records no visit,
	/// and closing it clears Target.busy.
	/// </summary>
	[Fact]
	public void InventoryShowsTheChecklistUntilInventoryAgainAndLocksOutVisits () {
		Target.Visit ("Zenith");
		Load ("Dunmore");
		Engine.Step (0.1f);
		var target = Find<Target> ("FirstPersonCharacter");
		Click ("inventory");
		Assert.True (target.UI.activeSelf);
		Assert.Equal ("26\n27 Zenith\n", target.checkList [1].text);
		Face ("Pedastal");
		Click (0);
		Run (1);
		Assert.True (target.UI.activeSelf);
		Assert.False (Target.Visited ("Dunmore"));
		Click ("inventory");
		Run (0.2f);
		Assert.False (target.UI.activeSelf);
		Assert.False (Target.busy);
	}

	/// <summary>
	/// With TubeDat.instance cleared the count is still 27. A raw 2 stored under alder is not read
	/// as a visit, while Kestrel is found even in capitals.
	/// </summary>
	[Fact]
	public void SavesRecordVisitsAndAreResetOrFilled () {
		Load ("Dunmore");
		TubeDat.instance = null;
		Assert.Equal (27, Target.StationCount ());
		Target.Visit ("Kestrel");
		PlayerPrefs.SetInt ("alder", 2);
		Assert.True (Target.Visited ("KESTREL"));
		Assert.Equal (new[] { "Kestrel" }, Target.AllVisited ());
		Target.FillSaves (1);
		Assert.Equal (27, Target.AllVisited ().Length);
		Target.ResetSaves ();
		Assert.Empty (Target.AllVisited ());
	}

	/// <summary>
	/// Builds only the title scene; any other level, such as PreScene, loads empty.
	/// </summary>
	static void Title (string level) {
		if (level != "Title")
			return;
		var td = new GameObject ("TubeDat").AddComponent<TubeDat> ();
		td.lines = Station.Lines;
		var title = new GameObject ("Title").AddComponent<TitleScript> ();
		title.td = td;
		title.gameObject.AddComponent<TextMesh> ();
		title.clearText = new GameObject ("Progress").AddComponent<TextMesh> ();
	}

	/// <summary>
	/// The first click lands in the frame that wakes the title and does not darken it. A click 0.2
	/// s later turns the title black, and PreScene follows between 0.3 and 0.6 s after that.
	/// Progress counts visits against all 27 stations.
	/// </summary>
	[Fact]
	public void TitleShowsProgressAndAClickAfterItsGuardLoadsPreScene () {
		Target.Visit ("Alder");
		Target.Visit ("Birch");
		Load ("Title", Title);
		Click (0);
		Assert.Equal ("2/27", Find<TextMesh> ("Progress").text);
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);
		Assert.NotEqual (Color.black, Find<TextMesh> ("Title").color);
		Run (0.2f);
		Click (0);
		Assert.Equal (Color.black, Find<TextMesh> ("Title").color);
		Run (0.3f);
		Assert.Equal ("Title", Application.loadedLevelName);
		Run (0.3f);
		Assert.Equal ("PreScene", Application.loadedLevelName);
	}

	[Fact]
	public void TitleResetClearsTheSavesAndEscapeQuits () {
		Target.Visit ("Alder");
		Load ("Title", Title);
		Click ("reset");
		Assert.False (Target.Visited ("Alder"));
		Assert.False (Application.quit);
		Click (KeyCode.Escape);
		Assert.True (Application.quit);
	}

	/// <summary>
	/// Start points sit at x 0 to 3; each case shows which origin, matched regardless of case,
	/// sends the player to which point.
	/// </summary>
	[Theory]
	[InlineData ("Hospital", "Upper", 0)]
	[InlineData ("hospital", "lower", 1)]
	[InlineData ("Harbour", "", 2)]
	[InlineData ("Harbour", "UPPER", 3)]
	public void AbandonedStationStartsThePlayerByWhereTheyCameFrom (string station, string line, int point) {
		TubeExitTrigger.fromStation = station;
		TubeExitTrigger.fromLine = line;
		Load ("Abandoned", level => {
			new GameObject ("FPSController");
			new GameObject ("AbandonedManager").AddComponent<AbandonedManager> ().startPoints =
				Enumerable.Range (0, 4).Select (i => At ("Start" + i, i, 0)).ToArray ();
		});
		Engine.Step (0.1f);
		Assert.Equal (new Vector3 (point, 1, 0), GameObject.Find ("FPSController").transform.position);
	}

	/// <summary>
	/// The player has a camera child yawed 90 degrees; the orbit rig starts inactive, the mato
	/// marker sits at z 100 and a bare reef collider at z 80.
	/// </summary>
	static void Airport (string level) {
		var fps = At ("FPSController", 0, 0);
		fps.tag = "Player";
		fps.AddComponent<CharacterController> ();
		new GameObject ("Camera") { tag = "MainCamera", transform = { parent = fps.transform, rotation = Quaternion.Euler (new Vector3 (0, 90, 0)) } }.AddComponent<Camera> ();
		var orbit = new GameObject ("Orbit").AddComponent<OrbitController> ();
		orbit.gameObject.SetActive (false);
		orbit.fps = fps;
		orbit.globe = new GameObject ("Globe");
		orbit.cam = new GameObject ("OrbitCamera");
		orbit.plane = At ("Plane", 0, 50);
		orbit.respawnPoint = At ("Respawn", 5, 5);
		orbit.startrot = new Vector3 (10, 0, 0);
		var trigger = new GameObject ("AirplaneTrigger").AddComponent<AirplaneTriggerScript> ();
		trigger.fps = fps;
		trigger.orbit = orbit.gameObject;
		At ("mato", 0, 100).AddComponent<AirplaneTrigger> ().oc = orbit;
		At ("reef", 0, 80).AddComponent<Collider> ();
	}

	/// <summary>
	/// Boarding swaps the walking player for the orbit rig and drops the globe's 45 degree yaw. One
	/// frame of full right and full back input turns the plane to 160 degrees. Moving the reef onto
	/// the plane ends the flight at Respawn with the camera straightened; a collision with mato
	/// loads Mato Grosso and clears the recorded origin.
	/// </summary>
	[Fact]
	public void FlightSteersTheGlobeUnderTheBankingPlaneAndEndsAtAMarker () {
		Load ("Airport", Airport);
		Engine.Step (0.1f);
		var trigger = Find<AirplaneTriggerScript> ("AirplaneTrigger");
		var globe = GameObject.Find ("Globe").transform;
		globe.localEulerAngles = new Vector3 (0, 45, 0);
		Enter ("AirplaneTrigger");
		Assert.False (trigger.fps.activeSelf);
		Assert.True (trigger.orbit.activeSelf);
		Assert.Equal (new Vector3 (9.7f, 0, 0).ToString (), globe.localEulerAngles.ToString ());
		Input.axes ["Horizontal"] = 1;
		Input.axes ["Vertical"] = -1;
		Engine.Step (0.1f);
		Assert.Equal (160, GameObject.Find ("Plane").transform.localEulerAngles.y, 3);
		Assert.Equal (9.4f, globe.localEulerAngles.x, 3);
		Assert.Equal (0.1f, globe.localEulerAngles.z, 2);
		GameObject.Find ("reef").transform.position = GameObject.Find ("Plane").transform.position;
		Engine.Step (0.1f);
		Assert.False (trigger.orbit.activeSelf);
		Assert.Equal (GameObject.Find ("Respawn").transform.position, GameObject.Find ("FPSController").transform.position);
		Assert.Equal (Quaternion.identity, GameObject.Find ("Camera").transform.localRotation);
		TubeExitTrigger.fromStation = "Airport";
		Enter ("AirplaneTrigger");
		GameObject.Find ("mato").SendMessage ("OnCollisionEnter", new Collision { gameObject = GameObject.Find ("Plane") });
		Engine.Step (0.1f);
		Assert.Equal ("Mato Grosso", Application.loadedLevelName);
		Assert.Equal ("", TubeExitTrigger.fromStation);
	}

	/// <summary>
	/// The Player-tagged controller is carried through the carriage's 2 unit move while the dog is
	/// not; once the player has left, a further move leaves them at z 2.
	/// </summary>
	[Fact]
	public void CarriageCarriesThePlayerInsideItAndIgnoresOthers () {
		Load ("Train", level => {
			new GameObject ("Carriage").AddComponent<CarriageTrigger> ();
			new GameObject ("FPSController") { tag = "Player" }.AddComponent<CharacterController> ();
		});
		var dog = new GameObject ("Dog").AddComponent<Collider> ();
		Enter ("Carriage");
		GameObject.Find ("Carriage").SendMessage ("OnTriggerEnter", dog);
		GameObject.Find ("Carriage").SendMessage ("OnTriggerExit", dog);
		GameObject.Find ("Carriage").transform.position = new Vector3 (0, 0, 2);
		Engine.Step (0.1f);
		Assert.Equal (new Vector3 (0, 0, 2), GameObject.Find ("FPSController").transform.position);
		Assert.Equal (Vector3.zero, dog.transform.position);
		GameObject.Find ("Carriage").SendMessage ("OnTriggerExit", Find<CharacterController> ("FPSController"));
		GameObject.Find ("Carriage").transform.position = new Vector3 (0, 0, 5);
		Engine.Step (0.1f);
		Assert.Equal (new Vector3 (0, 0, 2), GameObject.Find ("FPSController").transform.position);
	}

	/// <summary>
	/// The second door's sound starts within 0.4 s of the first. Three passengers over two
	/// inLocations go to x 1, 2, then 1 again, since AllAboard takes the index modulo the number of
	/// locations.
	/// </summary>
	[Fact]
	public void DoorEventsPlayStaggeredSoundsRunTheEnginesAndBoardPassengers () {
		Load ("Platform", level => { });
		var train = new GameObject ("Train").AddComponent<TrainSounds> ();
		train.openClip = new AudioClip ();
		train.closeClip = new AudioClip ();
		train.EnginesSource = train.gameObject.AddComponent<AudioSource> ();
		train.doorSfxSource = new[] { new GameObject ("Door0").AddComponent<AudioSource> (), new GameObject ("Door1").AddComponent<AudioSource> () };
		train.inLocations = new[] { At ("In0", 1, 0), At ("In1", 2, 0) };
		train.pm = new GameObject ("Pedestrians").AddComponent<PedestrianManager> ();
		train.pm.waiting = new[] { At ("P0", 9, 9), At ("P1", 9, 9), At ("P2", 9, 9) };
		train.gameObject.SendMessage ("EnginesOn");
		Assert.True (train.EnginesSource.isPlaying);
		train.gameObject.SendMessage ("DoorOpen");
		Assert.Same (train.openClip, train.doorSfxSource [0].clip);
		Assert.False (train.doorSfxSource [1].isPlaying);
		Run (0.4f);
		Assert.True (train.doorSfxSource [1].isPlaying);
		train.gameObject.SendMessage ("DoorFullyOpen");
		Assert.Equal (new[] { 1f, 2f, 1f }, train.pm.waiting.Select (p => p.transform.position.x));
		train.gameObject.SendMessage ("DoorClose");
		Assert.Same (train.closeClip, train.doorSfxSource [0].clip);
		train.gameObject.SendMessage ("EnginesOff");
		Assert.False (train.EnginesSource.isPlaying);
	}

	/// <summary>
	/// One frame, then two, then ten, each of 0.1 s, make 1.3 s in all, the disco offsets asserted
	/// below. The clock turns to 350 degrees in the first frame and is back at identity once its
	/// 0.25 s reset interval has passed.
	/// </summary>
	[Fact]
	public void SceneEffectsFlickerDriftTwitchTellTheTimeAndGrowBounds () {
		Load ("Effects", level => { });
		var go = new GameObject ("Effects");
		go.AddComponent<AirportFlicker> ().amount = 0.1f;
		var disco = go.AddComponent<DiscoScript> ();
		disco.mat = new Material ();
		disco.multiplyMat = new Material ();
		var clock = go.AddComponent<DeadClockTwitch> ();
		clock.rotation = new Vector3 (0, 0, 100);
		clock.resetInterval = 0.25f;
		var watch = go.AddComponent<OnScreenWatch> ();
		watch.tms = new[] { go.AddComponent<TextMesh> () };
		var curver = go.AddComponent<Curver> ();
		curver.m = new Mesh ();
		curver.mfs = new[] { go.AddComponent<MeshFilter> () };
		Engine.Step (0.1f);
		Assert.Equal (350, go.transform.localEulerAngles.z, 3);
		Run (0.2f);
		Assert.Equal (Quaternion.identity, go.transform.rotation);
		Assert.Matches ("^\\d\\d:\\d\\d:\\d\\d$", watch.tms [0].text);
		Assert.Equal (Vector3.one * 1000, curver.mfs [0].mesh.bounds.size);
		Assert.Equal (Vector3.one * 1000, curver.m.bounds.size);
		var intensity = RenderSettings.ambientIntensity;
		var sky = RenderSettings.ambientSkyColor;
		Assert.InRange (intensity, 0.763f, 0.963f);
		watch.tms [0].text = "";
		Run (1);
		Assert.NotEqual (intensity, RenderSettings.ambientIntensity);
		Assert.NotEqual (sky, RenderSettings.ambientSkyColor);
		Assert.Equal (1.3f, disco.mat.mainTextureOffset.x, 3);
		Assert.Equal (1.3f, disco.multiplyMat.mainTextureOffset.y, 3);
		Assert.NotEqual ("", watch.tms [0].text);
	}
}
