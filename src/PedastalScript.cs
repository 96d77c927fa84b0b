/*
 * Drives a station button on a pedestal. Its label and background come from its own fields at
 * Start when SelfSet is on, or from a LineManager through Set. Either way, a station reported by
 * Target.Visited marks it dead. Update greys out a dead button. Otherwise the emission turns red
 * only while targetted is true; Update clears targetted after reading it, so it must be set again
 * every frame to stay lit.
 */
using UnityEngine;

public class PedastalScript : MonoBehaviour {

	public string StationName;
	public string StationLine;
	public TextMesh tm;
	public Renderer background;
	public Renderer buttonRenderer;
	public bool targetted = false;
	private bool on = false;
	public bool dead = false;
	private bool deadset;
	public bool SelfSet;

	// Use this for initialization
	void Start () {
		bool saturn = Application.loadedLevelName.ToLower () == "saturn";
		if (SelfSet) {
			tm.text = StationName;
			TubeDat td = TubeDat.instance;
			Material mat = td.GetLineMaterial (StationLine);
			if (saturn) {
				background.material.color = mat.color;
			} else {
				background.sharedMaterial = mat;
			}
			if (Target.Visited(StationName)) {
				dead = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (dead) {
			// deadset makes the grey-out run once instead of rewriting the material every frame.
			if(deadset) return;
			deadset = true;
			buttonRenderer.material.color = Color.gray;
			buttonRenderer.material.SetColor("_Emission", Color.black);
			return;
		}
		if (targetted && !on) {
			on = true;
			buttonRenderer.material.SetColor("_Emission", Color.red);
		} else if (!targetted && on) {
			on = false;
			buttonRenderer.material.SetColor("_Emission", Color.black);
		}
		targetted = false;

	}

	public void Set(LineManager lm){
		bool saturn = Application.loadedLevelName.ToLower () == "saturn";
		StationName = lm.StationName;
		tm.text = StationName;
		TubeDat td = TubeDat.instance;
		StationLine = lm.LineName;
		Material mat = td.GetLineMaterial (lm.LineName);
		if (saturn) {
			background.material.color = mat.color;
		} else {
			background.sharedMaterial = mat;
		}
		if (Target.Visited(StationName)) {
			dead = true;
		}
	}
}
