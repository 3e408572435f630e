/*
 * While a player is inside this trigger, aims both InBetweenScript targets of the follow camera at
 * target and fixes the camera's distance. When the count inside reaches zero, it restores the
 * saved targets and the variable distance.
 */
using UnityEngine;

public class TargetSwitcher : MonoBehaviour {

	public SmoothFollowTwoPlayers followComponent;

	InBetweenScript ibs;

	float currentDistance;

	GameObject currentObject;

	public bool isActive = false;

	int numInside = 0;

	public Transform target;

	public float distance;

	Transform[] previousTargets = new Transform[2];

	public void OnTriggerExit(Collider col){
		if(col.gameObject.name == "Francis" || col.gameObject.name == "Curt"){
			numInside--;
			// Disable changes nothing until numInside is back to zero.
			Disable();
		}
	}
	public void OnTriggerEnter(Collider col){
		if(col.gameObject.name == "Francis" || col.gameObject.name == "Curt"){
			numInside++;
			Enable();
		}
	}

	public void Enable(){
		// Targets are saved only on the first entry, so a second player entering never stores this
		// trigger's own target as the previous one.
		if(!isActive){
			previousTargets[0] = ibs.target1;
			previousTargets[1] = ibs.target2;
		}

		isActive = true;
		ibs.target1 = target;
		ibs.target2 = target;

		followComponent.isFixedDistance = true;
		followComponent.setDistance(distance);
	}
	public void Disable(){
		if(numInside == 0){
			followComponent.isFixedDistance = false;
			ibs.target1 = previousTargets[0];
			ibs.target2 = previousTargets[1];
			isActive = false;
		}
	}

	// Use this for initialization
	void Start () {
		ibs = followComponent.gameObject.GetComponent<InBetweenScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setPrevTargets(Transform[] targets){
		// Stores the caller's array itself, so later writes to that array show up here.
		previousTargets = targets;
	}
}
