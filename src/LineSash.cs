/*
 * Colours the sash background with the current line's material, or only with its colour in the
 * saturn scene.
 */
using UnityEngine;

public class LineSash : MonoBehaviour {
	public Renderer background;

	public void Set(LineManager lm){
		bool saturn = Application.loadedLevelName.ToLower () == "saturn";
		TubeDat td = TubeDat.instance;
		Material mat = td.GetLineMaterial (lm.LineName);
		if (saturn) {
			background.material.color = mat.color;
		} else {
			background.sharedMaterial = mat;
		}
	}
}
