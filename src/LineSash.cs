using UnityEngine;

public class LineSash : MonoBehaviour {
	public Renderer background;

	public void Set(LineManager lm){
		// Saturn scene tints its own material copy; elsewhere the line material is shared.
		bool notsaturn = Application.loadedLevelName.ToLower () == "saturn";
		TubeDat td = TubeDat.instance;
		Material mat = td.GetLineMaterial (lm.LineName);
		if (notsaturn) {
			background.material.color = mat.color;
		} else {
			background.sharedMaterial = mat;
		}
	}
}
