/*
 * On Awake, gives mesh m and each listed filter's mesh a 1000-unit box of bounds centred on the
 * origin.
 */
using UnityEngine;

public class Curver : MonoBehaviour {
	public MeshFilter[] mfs;
	public Mesh m;

	void Awake () {
		m.bounds = new Bounds(Vector3.zero, Vector3.one * 1000);
		foreach (MeshFilter mf in mfs) {
			mf.mesh.bounds = new Bounds(Vector3.zero, Vector3.one * 1000);
		}
	}

	void Update () {
	
	}
}
