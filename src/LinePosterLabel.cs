/*
 * Holds the text and renderers of one station label on a poster.
 */
using UnityEngine;

public class LinePosterLabel : MonoBehaviour {
	public TextMesh transferLabel;
	public Renderer transferBG;
	public GameObject transferContainer;
	public Renderer lineBG;

}
