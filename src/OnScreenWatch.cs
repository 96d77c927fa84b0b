/*
 * A coroutine started in Start writes the local time as HH:mm:ss to every text mesh, waits one
 * second, and repeats forever.
 */
using UnityEngine;
using System.Collections;

public class OnScreenWatch : MonoBehaviour {
	public TextMesh[] tms;
	// Use this for initialization
	void Start () {
		StartCoroutine("Tick");
	}

	System.Collections.IEnumerator Tick() {
		while (true) {
			string st = System.DateTime.Now.ToString("HH:mm:ss");
			foreach(TextMesh tm in tms) {
				tm.text = st ;
			}
			yield return new WaitForSeconds(1.0f);
		}
	}
}
