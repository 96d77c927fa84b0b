/*
 * Flies a plane over a globe by rotating the globe under a fixed camera. Horizontal input sets the
 * plane's yaw from 180, so an axis of ±1 gives 160 to 200, and rolls the globe about the camera's
 * forward axis. Vertical input pitches the globe about the camera's right axis. Every collider
 * within 0.4 units of the plane goes to Trigger: one named mato loads Mato Grosso with the arrival
 * info cleared, and any other returns the player to the respawn point and switches back to first
 * person.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class OrbitController : MonoBehaviour {
	public GameObject globe;
	public GameObject cam;
	public Vector3 startrot;
	public float moveSpeed = 1;
	public float turnSpeed = 1;
	public GameObject fps;
	public GameObject plane;
	public GameObject respawnPoint;

	void Start(){
	}

	public void Reset(){
		globe.transform.localEulerAngles = startrot;
	}

	public void Trigger(string name) {
		if (name == "mato") {
			TubeExitTrigger.fromLine = string.Empty;
			TubeExitTrigger.fromStation = string.Empty;
			Application.LoadLevel ("Mato Grosso");
		} else {
				fps.transform.position = respawnPoint.transform.position;
				fps.transform.rotation = respawnPoint.transform.rotation;
				fps.SetActive (true);
				Camera.main.transform.localRotation = Quaternion.identity;
				gameObject.SetActive (false);
		}
	}
	// Update is called once per frame
	void Update () {
		//turn
		float horiz = CrossPlatformInputManager.GetAxis ("Horizontal");

		Vector3 planerot = plane.transform.localEulerAngles;
		planerot.y = 180 - 20 * horiz;
		plane.transform.localEulerAngles = planerot;
		horiz *= Time.deltaTime * turnSpeed;

		//move forward
		float vert = CrossPlatformInputManager.GetAxis ("Vertical");
		if (vert < 0)
			vert = 0;

		// Backward input is clamped to zero and 3 is added, so the globe always turns. At rest
		// that is 3·deltaTime·moveSpeed degrees per frame; the roll is scaled by both turnSpeed
		// and moveSpeed.
		vert += 3;
		vert *= Time.deltaTime * moveSpeed;
		horiz *= moveSpeed;
		Quaternion rot = Quaternion.AngleAxis (horiz, cam.transform.forward) * Quaternion.AngleAxis (-vert, cam.transform.right);
		
		globe.transform.localRotation = rot * globe.transform.localRotation;
		if (Input.GetKeyDown (KeyCode.P)) {
			Debug.Log(globe.transform.localRotation.eulerAngles);
		}
		CheckCollisions();
	}

	void CheckCollisions(){
		Collider[] cols = Physics.OverlapSphere (plane.transform.position, 0.4f);
		foreach (Collider co in cols) {
			Trigger(co.name);
		}
	}
}
