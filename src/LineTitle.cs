/*
 * Sets the title to the station or line name. When a background is assigned, it is coloured by the
 * line, with only a tint in the saturn scene.
 */
using UnityEngine;

public class LineTitle : MonoBehaviour {
	public TextMesh tm;
	public Renderer background;
	public bool station = true;

	public void Set(LineManager lm){
		bool saturn = Application.loadedLevelName.ToLower () == "saturn";
		tm.text = station ? lm.StationName : lm.LineName;
		TubeDat td = TubeDat.instance;
		if (background != null) {
			Material mat = td.GetLineMaterial (lm.LineName);
			if (saturn) {
				background.material.color = mat.color;
			} else {
				background.sharedMaterial = mat;
			}
		}
	}
}
