/*
 * Switches to side-by-side Curt and Francis cameras when the players are further apart than
 * maxDistance, both are alive according to the Logger, and no CameraTrigger holds the view.
 * Otherwise it goes back to the main camera.
 */
using UnityEngine;

public class SplitscreenHandler : MonoBehaviour {

	InBetweenScript ibs;
	public Camera curtCam;
	public Camera francisCam;
	public Camera mainCam;

	bool isOnSplitscreen = false;

	Logger logger;
	public float maxDistance = 80;
	
	// Use this for initialization
	void Start () {
		ibs = mainCam.GetComponent<InBetweenScript>();
		curtCam.enabled = false;
		francisCam.enabled = false;
		logger = GetComponent<Logger>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Mathf.Abs(ibs.getLength()) > maxDistance && logger.isAlive("Curt") && logger.isAlive("Francis") && logger.getIsTriggeredCamera() == null){
			// A positive length, meaning target1 is not right of target2, puts curtCam on the left
			// half; a negative one swaps the halves.
			if(ibs.getLength() > 0){
				curtCam.rect = new Rect(0, 0, 0.5f, 1);
				francisCam.rect = new Rect(0.5f, 0, 0.5f, 1);
			}else{
				francisCam.rect = new Rect(0, 0, 0.5f, 1);
				curtCam.rect = new Rect(0.5f, 0, 0.5f, 1);
			}
			setSplitscreen(true);
		}else{
			setSplitscreen(false);
		}
	}

	void setSplitscreen(bool split){
		// The isOnSplitscreen guard acts only on a change, so switchCams toggles once per
		// transition rather than every frame.
		if(split && !isOnSplitscreen){
			curtCam.enabled = true;
			francisCam.enabled = true;
			mainCam.enabled = false;
			isOnSplitscreen = true;
			GetComponent<CameraSwitcher>().switchCams();
		}else if(!split && isOnSplitscreen){
			curtCam.enabled = false;
			francisCam.enabled = false;
			mainCam.enabled = true;
			isOnSplitscreen = false;
			GetComponent<CameraSwitcher>().switchCams();
		}
	}
}
