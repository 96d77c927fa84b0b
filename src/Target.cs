/*
 * Lets the player claim station pedestals by looking at them and clicking, and shows a checklist
 * of visited stations. Each frame Update casts a 1.5-unit ray forward. On a "pedastal"-tagged hit
 * it flags the owning PedastalScript, and a left click starts DoStation, which freezes the
 * FPSController, shows UI, records the visit and marks the pedestal dead. The inventory button
 * starts ShowList. The static busy flag keeps the two coroutines from overlapping and pauses
 * Update, and visits are PlayerPrefs ints keyed by the lowercased station name, 1 meaning visited.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Text;
using UnityStandardAssets.Characters.FirstPerson;

public class Target : MonoBehaviour {
	public GameObject UI;
	public GameObject clickText;
	public TextMesh[] checkList;
	/// <summary>
	/// The pedestal last hit by Update's ray; Update stops while busy, so this stays the clicked
	/// one until DoStation marks it dead.
	/// </summary>
	PedastalScript target;

	// Use this for initialization
	void Start () {
	
	}
	
	static public bool busy = false;

	/// <summary>
	/// Climbs the parent chain from the hit object, so the collider may sit on any descendant of
	/// the pedestal.
	/// </summary>
	PedastalScript GetPedastal(GameObject g)
	{
		if(g.GetComponent<PedastalScript>()!=null)
		{
			return g.GetComponent<PedastalScript>();
		}else{
			return GetPedastal(g.transform.parent.gameObject);
		}
	}

	string GetStationName(GameObject g)
	{
		if(g.GetComponent<PedastalScript>()!=null)
		{
			return g.GetComponent<PedastalScript>().StationName;
		}else{
			return GetStationName(g.transform.parent.gameObject);
		}
	}

    /// <summary>
    /// Clears every station, then marks each one visited independently with chance amount; with 40
    /// stations and amount 0.5 about 20 get set, and amount 1 sets all since Random.Range(0f,1f)
    /// never exceeds 1.
    /// </summary>
    public static void FillSaves(float amount)
    {
        ResetSaves();
        var c = 0;
		var td = TubeDat.instance;
		if(td==null) td = GameObject.Find("TubeDat").GetComponent<TubeDat>();
		var stations = td.StationList ();
        foreach(var s in stations)
        {
            if(Random.Range(0f,1f) <=amount)
            {
                PlayerPrefs.SetInt(s.ToLower(), 1);
                c++;
            }
        }
        Debug.Log(c+" stations set");
    }

    public static void ResetSaves()
    {
		var td = TubeDat.instance;
		if(td==null) td = GameObject.Find("TubeDat").GetComponent<TubeDat>();
		var stations = td.StationList ();
        foreach(var s in stations)
        {
          PlayerPrefs.SetInt(s.ToLower(), 0);
        }
		PlayerPrefs.SetInt("abandoned", 0);
    }

	public static string[] AllVisited()
	{
		var td = TubeDat.instance;
		if(td==null) td = GameObject.Find("TubeDat").GetComponent<TubeDat>();
		var stations = td.StationList ();
		var visited = stations.Where (s => Visited (s)).ToArray ();

		return visited;
	}

	public static int StationCount()
	{
		var td = TubeDat.instance;
		if(td==null) td = GameObject.Find("TubeDat").GetComponent<TubeDat>();
		var stations = td.StationList ();

		return stations.Length;
	}

	public static bool Visited(string s)
	{
		return PlayerPrefs.GetInt(s.ToLower(),0) == 1;
	}

	public static void Visit(string s)
	{
		PlayerPrefs.SetInt(s.ToLower(),1);
	}

	/// <summary>
	/// Stations 1–25 go into the first TextMesh and the rest, numbered from 26, into the second; an
	/// unvisited station shows only its number, a visited one its name, or "The Past" in the "time
	/// zone" scene.
	/// </summary>
	void SetCheckList()
	{
		var td = TubeDat.instance;
		var stations = td.StationList ();

		var past = Application.loadedLevelName.ToLower () == "time zone";

		var sb = new StringBuilder(string.Empty);
		var sb2 = new StringBuilder(string.Empty);
		for (var i = 0; i < 25; i++) {
			sb.Append (i + 1);
			if (Visited (stations [i])) {
				if(past)
				{
					sb.Append (" The Past");
				}else{
					sb.Append (" " + stations [i]);
				}
			}
			sb.Append ("\n");
		}

		for (var i = 0; i < stations.Length-25; i++) {
			sb2.Append (i + 26);
			if (Visited (stations [i + 25])) {
				if(past)
				{
					sb2.Append (" The Past");
				}else{
					sb2.Append (" " + stations [i + 25]);
				}
			}
			sb2.Append ("\n");
		}

		checkList [0].text = sb.ToString ();
		checkList [1].text = sb2.ToString ();
	}

	IEnumerator DoStation (string stationName) {

		if (busy)
			yield break;

		busy = true;
		var go = GameObject.Find ("FPSController");
		var cc = go.GetComponent<CharacterController> ();
		var fps = go.GetComponent<FirstPersonController> ();
		cc.enabled = false;
		fps.enabled = false;


		SetCheckList ();

		UI.SetActive(true);
		yield return new WaitForSeconds(.6f);

		// The list was built before the visit and is rebuilt after the 0.6 s wait, so the new
		// station appears on the open list.
		Visit(stationName);
		SetCheckList ();

		while (!Input.GetMouseButtonDown(0) && !Input.GetButtonDown("inventory")) {
			yield return 0;
		}

		yield return new WaitForSeconds(0.1f);

		// Update then hides the prompt and ignores clicks on this pedestal.
		target.dead = true;

		UI.SetActive(false);
		cc.enabled = true;
		fps.enabled = true;
		busy = false;
		yield break;
	}

	IEnumerator ShowList (){
		
		if (busy)
			yield break;


		busy = true;
		var go = GameObject.Find ("FPSController");
		var cc = go.GetComponent<CharacterController> ();
		var fps = go.GetComponent<FirstPersonController> ();
		cc.enabled = false;
		fps.enabled = false;


		SetCheckList ();

		UI.SetActive(true);
		// Skips the frame whose inventory press started this coroutine; otherwise the loop below
		// would see that same press and close the list at once.
		yield return 0;

		while (!Input.GetButtonDown("inventory")) {
			yield return 0;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		UI.SetActive(false);
		cc.enabled = true;
		fps.enabled = true;
		busy = false;
		yield break;
	}

	void Update () {
		if (busy)
			return;
		Ray r = new Ray (transform.position, transform.forward);
		RaycastHit res;

		// The mask ~(1 << 9) lets the ray hit every layer except layer 9.
		if (Physics.Raycast (r, out res, 1.5f, ~(1 << 9))) {
			if (res.collider.gameObject.tag == "pedastal") {
				var p = GetPedastal(res.collider.gameObject);
				p.targetted = true;
				target = p;
				if (p.dead) {
					clickText.SetActive(false);
				} else {
					if (Input.GetMouseButtonDown (0)) {
						var s = GetStationName(res.collider.gameObject);
						StartCoroutine ("DoStation",s);
						clickText.SetActive(false);
					} else {
						clickText.SetActive(true);
					}
				}
			} else {
				clickText.SetActive(false);
			}
		} else {
			clickText.SetActive(false);
		}
		// Checked again because a click this frame may have just started DoStation, which sets
		// busy before its first yield.
		if (!busy && Input.GetButtonDown ("inventory")) {
			StartCoroutine("ShowList");
		}
	}
}
