/*
 * Holds a platform still until Fall is called, then after dropCountdown seconds lets it drop and
 * tip under physics. It fades the platform out after dieTime more seconds and makes its collider a
 * trigger once fully transparent. reset puts back the pose and countdown stored in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Bridge : MonoBehaviour {

	bool isFalling = false;
	public float dropCountdown = 3.0f;
	public float dieTime = 2.0f;
	private float dieCountdown;
	private Quaternion prevRot;
	private Vector3 prevPos;
	private float prevCountdown;

	// Use this for initialization
	void Start () {
		prevRot = gameObject.transform.rotation;
		prevPos = gameObject.transform.position;
		prevCountdown = dropCountdown;
		// Kinematic stops gravity from moving the body until the countdown frees it; useGravity is
		// set now so gravity applies as soon as isKinematic is cleared.
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Rigidbody>().useGravity = true;
		dieCountdown = dieTime;
	}
	
	// Update is called once per frame
	void Update () {
		if (isFalling) {
						dropCountdown -= Time.deltaTime;
						if (dropCountdown <= 0) {			
								GetComponent<Rigidbody> ().isKinematic = false;
								GetComponent<Rigidbody> ().AddForce (new Vector3 (0, -10, 0));
								GetComponent<Rigidbody> ().AddTorque (new Vector3 (2, 0, 0), ForceMode.Impulse);
								// dieCountdown only runs down after release, so with the defaults
								// fading starts 3 + 2 = 5 seconds after Fall.
								dieCountdown -= Time.deltaTime;
						}
		}
		// Five seconds after release the body is frozen again wherever it has fallen to.
		if(dropCountdown <= -5){
			GetComponent<Rigidbody>().isKinematic = true;
		}
		if(dieCountdown < 0){
			GetComponent<Rigidbody>().isKinematic = true;
			Color fadeOut = GetComponent<MeshRenderer>().material.color;
			fadeOut.a -= Time.deltaTime*3;
			GetComponent<MeshRenderer>().material.color = fadeOut;
		}
		if(GetComponent<MeshRenderer>().material.color.a <= 0){
			GetComponent<Collider>().isTrigger = true;
		}
	}

	void Fall () {

		isFalling = true;
	}

	/// <summary>
	/// Brings back opacity, the solid collider, the stored pose and both countdowns; the bridge
	/// then waits for another Fall call.
	/// </summary>
	public void reset(){
		dieCountdown = dieTime;
		isFalling = false;
		GetComponent<Collider>().isTrigger = false;
		Color resetColor = GetComponent<MeshRenderer>().material.color;
		resetColor.a = 1;
		GetComponent<MeshRenderer>().material.color = resetColor;
		Rigidbody rb = GetComponent<Rigidbody>();
		rb.isKinematic = true;
		gameObject.transform.rotation = prevRot;
		gameObject.transform.position = prevPos;
		dropCountdown = prevCountdown;
	}
}
