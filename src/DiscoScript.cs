/*
 * Scrolls two textures and animates the scene's three ambient colours. Each frame, mat's offset
 * moves right at texupdatefreq per second, starting from its initial offset. If multiplyMat is
 * assigned, its offset moves up from zero at texupdatefreq2. The sky, equator and ground colours
 * each take three Perlin samples at time-based coordinates, and the fixed offsets make the colours
 * drift independently; freq sets the speed.
 */
using UnityEngine;

public class DiscoScript : MonoBehaviour {
	public Material mat;
	public Material multiplyMat;
	Vector2 offset;
	Vector2 offset2;
	public float freq = 1.0f;
	public float texupdatefreq = 1.0f;
	public float texupdatefreq2 = 1.0f;

	// Use this for initialization
	void Start () {
		offset = mat.mainTextureOffset;
	}

	/// <summary>
	/// Divides by the largest component so that component becomes 1, with ties going to x and then
	/// y; for example (2, 1, 0.5) gives (1, 0.5, 0.25).
	/// </summary>
	Vector3 norm(Vector3 orig){
		if (orig.x >= orig.y && orig.x >= orig.z) {
			return orig / orig.x;
		} else if (orig.y >= orig.x && orig.y >= orig.z) {
			return orig / orig.y;
		} else {
			return orig / orig.z;
		}
	}

	// Update is called once per frame
	void Update () {
		offset = offset + Time.deltaTime * texupdatefreq * Vector2.right;
		mat.mainTextureOffset = offset;
		if (multiplyMat != null) {
			offset2 = offset2 + Time.deltaTime * texupdatefreq2 * Vector2.up;
			multiplyMat.mainTextureOffset = offset2;
		}

		float t = freq * Time.timeSinceLevelLoad;
		Vector3 amb1 = new Vector3 (Mathf.PerlinNoise (t, t * 2), Mathf.PerlinNoise (t, 0), Mathf.PerlinNoise (t*2, t)) ;
		Vector3 amb2 = new Vector3 (Mathf.PerlinNoise (t + 10.142f, t*2 + 12.43f), Mathf.PerlinNoise (t + 55.12f, 123), Mathf.PerlinNoise (t*2 + 423.01f, t + 33.3f));
		Vector3 amb3 = new Vector3 (Mathf.PerlinNoise (t + 1412.4124f, t*2 - 1234.042f), Mathf.PerlinNoise (t + 321.47f, 14.15f), Mathf.PerlinNoise (t*2 + 77.77f, t + 91.63f));
		RenderSettings.ambientSkyColor = new Color (amb1.x, amb1.y, amb1.z);
		RenderSettings.ambientEquatorColor = new Color (amb2.x, amb2.y, amb2.z);
		RenderSettings.ambientGroundColor = new Color (amb3.x, amb3.y, amb3.z);

	}
}
