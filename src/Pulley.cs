/*
 * Moves a target object between its starting position and an offset from it, while adjusting this
 * object's spring joint. PullDown and Drop switch the goal and speed that Update uses each frame.
 * Start must run first, because both rely on the position and joint distance it caches.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SpringJoint))]
public class Pulley:MonoBehaviour{

	public float liftingForce = 5.0f;
	public float droppingForce = 1.0f;
	public float lollyImpulse = 5.0f;
	public float pulltimer = 1.0f;

	public GameObject target;
	public Vector3 liftingPosition;

	/// <summary>
	/// Joint max distance cached at Start and restored by Drop.
	/// </summary>
	float originalTriggerMaxDistance;
	Vector3 wantedPosition;
	
	Vector3 originalPosition;
	bool isLifting;

	void Start(){
		originalTriggerMaxDistance = ((SpringJoint)GetComponent(typeof(SpringJoint))).maxDistance;
		originalPosition = target.transform.position;
		wantedPosition = originalPosition;

	}

	void Update(){
		if (isLifting){
			// Steps toward wantedPosition at liftingForce units per second and stops within 0.1;
			// at 60 fps with liftingForce 5, each step is about 0.083.
			if ((target.transform.position - wantedPosition).magnitude > 0.1){
				Vector3 direction = target.transform.position - wantedPosition;
				direction = Vector3.Normalize(direction);
				target.transform.position = target.transform.position - direction*Time.deltaTime*liftingForce;
			}
		} else {
			if ((target.transform.position - wantedPosition).magnitude > 0.1){
				Vector3 direction = target.transform.position - wantedPosition;
				direction = Vector3.Normalize(direction);
				target.transform.position = target.transform.position - direction*Time.deltaTime*droppingForce;
			}
		}
	}

	public void Drop(){
		isLifting = false;
		Rigidbody rigidbody = (Rigidbody)GetComponent(typeof(Rigidbody));
		rigidbody.AddForce(new Vector3(0, lollyImpulse, 0), ForceMode.Impulse);
		((SpringJoint)GetComponent(typeof(SpringJoint))).maxDistance = originalTriggerMaxDistance;
		wantedPosition = originalPosition;
	}

	public void PullDown(){
		isLifting = true;
		((SpringJoint)GetComponent(typeof(SpringJoint))).maxDistance = ((SpringJoint)GetComponent(typeof(SpringJoint))).maxDistance + 1;
		wantedPosition = originalPosition + liftingPosition;
	}

}
