/*
 * Title screen: shows the visited-station count as "visited/total", locks and hides the cursor,
 * quits on Escape, clears saves on "reset", and on a click darkens this text and loads "PreScene"
 * 0.5 s later.
 */
using UnityEngine;
using System.Collections;

public class TitleScript : MonoBehaviour {

	public TextMesh clearText;

	public TubeDat td;

	// Use this for initialization
	void Start () {
		var stations = td.StationList ();
		var clear = Target.AllVisited ();
		clearText.text = clear.Length + "/" + stations.Length;

	}

	bool loading = false;	

	public IEnumerator newlevel() {
		GetComponent<TextMesh>().color = Color.black;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("PreScene");
	}

	// Update is called once per frame
	void Update () {
		if (loading)
			return;
		if (Input.GetKeyDown (KeyCode.Escape))
			Application.Quit ();

		if (Input.GetButtonDown ("reset")) {
			Target.ResetSaves ();
		}

		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	


		// Clicks in the first 0.2 s after load are ignored; setting loading then stops all further
		// input.
		if (Input.GetMouseButtonDown(0) && Time.timeSinceLevelLoad > 0.2f) {
			StartCoroutine("newlevel");
			loading = true;
		}
	}
}
