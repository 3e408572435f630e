/*
 * Lets the object holding Bite latch onto this object with a CharacterJoint and later let go.
 * Start finds the first Bite and KinematicActivator in the scene and stops this collider from
 * touching the activator's. BiteOn turns off collision with the biter, joins it to this rigidbody
 * and pushes this object along x. Drop removes the joint, passes this object's velocity on as
 * force and enables the activator, and FixedUpdate restores collision two seconds later.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Biteable : MonoBehaviour {
	
	private GameObject francis;
	private GameObject kinematicActivator;
	private Vector3 position;
	public float pulltimer = 10f;
	
	private bool isDropping = false;
	private float dropCounter;

	// Use this for initialization
	void Start () {
		// Takes index 0, so the scene must hold at least one Bite.
		francis = ((Bite[]) FindSceneObjectsOfType(typeof(Bite)))[0].gameObject;
		kinematicActivator = ((KinematicActivator[]) FindSceneObjectsOfType(typeof(KinematicActivator)))[0].gameObject;
		Physics.IgnoreCollision(GetComponent<Collider>(), kinematicActivator.GetComponent<Collider>(), true);
		Physics.IgnoreCollision(kinematicActivator.GetComponent<Collider>(), GetComponent<Collider>(), true);
	}
	
	void FixedUpdate() {
		if(isDropping) {
			// Counts down the 2 seconds set in Drop, and collision with the biter stays off until
			// it reaches zero.
			dropCounter -= Time.deltaTime;
			if(dropCounter <= 0f) {
				Physics.IgnoreCollision(francis.GetComponent<Collider>(), GetComponent<Collider>(),false);
				Physics.IgnoreCollision(GetComponent<Collider>(), francis.GetComponent<Collider>(),false);
				isDropping = false;
			}
		}
	}
	
	public void Drop() {
		Destroy(francis.GetComponent<CharacterJoint>());			
		francis.rigidbody.AddForce(rigidbody.velocity);
		kinematicActivator.GetComponent<KinematicActivator>().enabled = true;
		isDropping = true;
		dropCounter = 2.0f;
	}
	
	public void BiteOn(Vector3 velocity) {
		Physics.IgnoreCollision(francis.GetComponent<Collider>(), GetComponent<Collider>(),true);
		Physics.IgnoreCollision(GetComponent<Collider>(), francis.GetComponent<Collider>(),true);			
		
		francis.rigidbody.isKinematic = false;
		francis.AddComponent(typeof(CharacterJoint));
		CharacterJoint cj = francis.GetComponent<CharacterJoint>();
		cj.connectedBody = rigidbody;
		cj.anchor = new Vector3(0f,2.3f,1f);		
		// The x impulse is capped above at 10: velocity.x 14 gives 10, but -20 stays -20 because
		// Min sets no lower bound.
		rigidbody.AddForce(new Vector3(Mathf.Min(velocity.x, 10f) ,0,0), ForceMode.Impulse);
	}
}
