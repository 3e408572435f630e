/*
 * Pulls a target rigidbody sideways with gravity on and no drag, or kicks this object's own
 * rigidbody upward.
 */
using UnityEngine;

[RequireComponent(typeof(HingeJoint))]
public class Rail : MonoBehaviour {
	
	public Rigidbody target;
	public float lollyImpulse;
	public float railforce = 15.0f;
	public float pulltimer = 10.0f;

	void Start () {

	}

	void Update () {
	
	}

	public void Drop(){
		Rigidbody rigidbody = (Rigidbody)GetComponent(typeof(Rigidbody));
		rigidbody.AddForce(new Vector3(0, lollyImpulse, 0), ForceMode.Impulse);
	}

	void PullRail(){
		Debug.Log ("pulling rail");
		target.useGravity = true;
		target.drag = 0.0f;
		// The impulse along x is ten times railforce, which is 150 with the default.
		target.AddForce(new Vector3(10*railforce, 0, 0), ForceMode.Impulse);
	}
}
