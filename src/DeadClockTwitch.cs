using UnityEngine;

public class DeadClockTwitch : MonoBehaviour {
	public Vector3 rotation;
	private Quaternion startRot;
	public float resetInterval = 1.0f;
	private float t;
	// Use this for initialization
	void Start () {
		startRot = transform.rotation;
		t = resetInterval;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins a little each frame and snaps back to the start rotation every resetInterval
		// seconds.
		transform.localRotation = Quaternion.Euler(-rotation * Time.deltaTime) * transform.localRotation;
		t -= Time.deltaTime;
		// With resetInterval at zero or below, this snaps back every frame.
		if (t <= 0) {
			t = resetInterval;
			transform.rotation = startRot;
		}
	}
}
