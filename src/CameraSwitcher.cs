/*
 * While the view is off the standard camera, eases each camera's follow target every frame toward
 * the target1 position its InBetweenScript had at switch time. Switching back only stops this
 * steering.
 */
using UnityEngine;

public class CameraSwitcher : MonoBehaviour {

	public Camera[] cams = new Camera[3];

	private Vector3[][] originalTargets;

	private bool isOnStandardcamera = true;

	private Vector3[] wantedPosition = new Vector3[3];

	// Use this for initialization
	void Start () {
		originalTargets = new Vector3[3][];
		// Cameras are looked up in the scene, replacing the inspector array. The loops expect each
		// camera to carry both InBetweenScript and SmoothFollowTwoPlayers.
		cams = (Camera[]) FindSceneObjectsOfType(typeof(Camera));

		for(int i = 0; i<cams.Length; i++){
			originalTargets[i] = new Vector3[2];
			originalTargets[i][0] = cams[i].GetComponent<InBetweenScript>().target1.position;
			originalTargets[i][1] = cams[i].GetComponent<InBetweenScript>().target2.position;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(!isOnStandardcamera){
			for(int i=0; i<cams.Length;i++){
				Vector3 pos = cams[i].GetComponent<SmoothFollowTwoPlayers>().getCurrentTarget();
				// Lerp by Time.deltaTime covers a fraction of the remaining gap each frame, for
				// example 2% at 50 fps, so the target eases in.
				cams[i].GetComponent<SmoothFollowTwoPlayers>().setCurrentTarget(Vector3.Lerp(pos, wantedPosition[i], Time.deltaTime));
			}
		}
	}

	public void switchCams(){
		Debug.Log("switching cams");
		if(isOnStandardcamera){
			isOnStandardcamera = false;

			for(int i=0;i<cams.Length;i++){
				wantedPosition[i] = cams[i].GetComponent<InBetweenScript>().target1.position;
				// Every camera first jumps to the target of the camera at index 2, so all start
				// from one point.
				cams[i].GetComponent<SmoothFollowTwoPlayers>().setCurrentTarget(cams[2].GetComponent<SmoothFollowTwoPlayers>().getCurrentTarget());
			}
		}else{
			isOnStandardcamera = true;
		}
	}

	public void setOriginalTargetStandardCamera(Vector3 pos1, Vector3 pos2){
		originalTargets[2][0] = pos1;
		originalTargets[2][1] = pos2;
	}
}
