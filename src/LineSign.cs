/*
 * Shows the station or line name and colours the background by the line, tinting it only in the
 * saturn scene.
 */
using UnityEngine;

public class LineSign : MonoBehaviour {
	public TextMesh tm;
	public Renderer background;
	public Direction direction;
	public bool station = true;


	public enum Direction {
		NONE, UP, DOWN, LEFT, RIGHT
	}
	
	public void Set(LineManager lm){
		bool saturn = Application.loadedLevelName.ToLower () == "saturn";
		tm.text = station ? lm.StationName : lm.LineName;
		// UP and DOWN add arrows on both sides, LEFT adds one before, RIGHT adds one after, and
		// NONE leaves the text unchanged.
		switch (direction) {
		case Direction.UP: tm.text = "▲" + tm.text + "▲"; break;
		case Direction.DOWN: tm.text = "▼" + tm.text + "▼"; break;
		case Direction.LEFT: tm.text = "◀" + tm.text; break;
		case Direction.RIGHT: tm.text = tm.text + "▶"; break;
		case Direction.NONE: break;
		}
		TubeDat td = TubeDat.instance;
		Material mat = td.GetLineMaterial (lm.LineName);
		if (saturn) {
			background.material.color = mat.color;
		} else {
			background.sharedMaterial = mat;
		}
	}

}
