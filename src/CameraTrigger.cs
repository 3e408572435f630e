/*
 * While both Curt and Francis are inside this trigger, points the standard camera's
 * InBetweenScript at this trigger's targets and raises the splitscreen distance limit. When either
 * player leaves, it puts back the previous targets and limit. While active it registers itself
 * with the Logger through setIsTriggeredCamera.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour {

	public Logger util;

	public Camera standardCamera;

	int numPlayersInside = 0;

	InBetweenScript ibs;
	float previousDistance;

	public Transform[] targets;
	Transform[] prevTargets;

	SplitscreenHandler splitHandler;

	bool isActive = false;

	float maxDistance = 500;

	/// <summary>
	/// Presence flags: index 0 is Curt and index 1 is Francis.
	/// </summary>
	bool[] entered = new bool[2];

	// Use this for initialization
	void Start () {
		splitHandler = util.GetComponent<SplitscreenHandler>();
		ibs = standardCamera.GetComponent<InBetweenScript>();
		prevTargets = new Transform[2];
		prevTargets[0] = ibs.target1;
		prevTargets[1] = ibs.target2;
		// Read once here; deactivate always restores the limit to this value.
		previousDistance = splitHandler.maxDistance;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.name == "Curt" || col.gameObject.name == "Francis"){
			addPlayer(col.gameObject.name);
			if(entered[0] && entered[1] && !isActive){
				activate();
			}
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.gameObject.name == "Curt" || col.gameObject.name == "Francis"){
			removePlayer(col.gameObject.name);

			// Only an active trigger deactivates, so a player leaving an inactive trigger never
			// overwrites the camera targets.
			if(!entered[0] || !entered[1]){
				if(isActive){
					deactivate();
				}
			}
		}
	}

	public void setPrevTargets(Transform[] targets){
		Debug.Log("CameraTrigger: setting prev targets to " + targets[0].position + ", " + targets[1].position);
		prevTargets[0] = targets[0];
		prevTargets[1] = targets[1];
	}

	void activate(){
		util.setIsTriggeredCamera(this);
		isActive = true;
		splitHandler.maxDistance = maxDistance;
		// Saving the targets right before replacing them lets deactivate return to whatever the
		// camera followed at that moment.
		prevTargets[0] = ibs.target1;
		prevTargets[1] = ibs.target2;
		ibs.target2 = targets[1];
		ibs.target1 = targets[0];
	}
	void deactivate(){
		util.setIsTriggeredCamera(null);
		isActive = false;
		splitHandler.maxDistance = previousDistance;
		ibs.target1 = prevTargets[0];
		ibs.target2 = prevTargets[1];
	}

	public void removePlayer(string name){
		if(name == "Curt"){
			entered[0] = false;
		}else if(name == "Francis"){
			entered[1] = false;
		}
	}
	public void addPlayer(string name){
		if(name == "Curt"){
			entered[0] = true;
		}else if(name == "Francis"){
			entered[1] = true;
		}
	}
}
