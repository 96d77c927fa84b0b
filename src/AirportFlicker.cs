/*
 * Each frame, wobbles ambient intensity around 0.863 with Perlin noise, by up to about ±amount at
 * speed freq.
 */
using UnityEngine;

public class AirportFlicker : MonoBehaviour {
	public float amount = 1.0f;
	public float freq = 1.0f;

	void Start () {

	}

	void Update(){
		RenderSettings.ambientIntensity = 0.863f + (Mathf.PerlinNoise (Time.timeSinceLevelLoad * freq, 0) - 0.5f) * 2 * amount;
	}
}
