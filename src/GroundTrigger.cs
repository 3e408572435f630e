/*
 * Pressure button: a character in the box fires triggeredObject.activateTrigger. The child
 * "button" then sinks for respawnTime seconds and rises back to its start height before it is
 * ready again.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class GroundTrigger : MonoBehaviour {

	private GameObject button;
	
	public AudioClip buttonsound;
	public Triggerable triggeredObject;

	public float respawnTime = 1;
	private bool isReady = true;
	private float timer;

	private float prevPosition;

	// Use this for initialization
	void Start () {
		button = transform.FindChild("button").gameObject;
		prevPosition = button.transform.localPosition.y;
		Debug.Log("button found: " + button.ToString());
	}
	
	// Update is called once per frame
	void Update () {
		if(timer > 0){
			pushButton();
		}else if(!isReady){
			respawn();
		}
	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.name == "Curt" || col.gameObject.name == "Francis"){
			// The click sound plays only when the button is idle and fully raised.
			if(timer <= 0 && isReady){
			GetComponent<AudioSource>().PlayOneShot(buttonsound);
			}
		}
	}
	void OnTriggerStay(Collider col) {
		if(col.gameObject.name == "Curt" || col.gameObject.name == "Francis"){
			// This check uses the timer alone, so a player who stays on the button fires it again
			// every respawnTime seconds, even while it is still rising.
			if(timer <= 0){
				triggeredObject.activateTrigger();
				timer = respawnTime;
				isReady = false;
			}
		}
	}

	void pushButton(){
		timer -= Time.deltaTime;
		if(button.transform.localPosition.y > 0.01f){
			button.transform.localPosition -= new Vector3(0, 0.5f * Time.deltaTime, 0);
		}else{
			// Clamping at 0.01 stops the button from sinking any lower.
			button.transform.localPosition = new Vector3(button.transform.localPosition.x, 0.01f, button.transform.localPosition.z);
		}
	}

	void respawn(){
		if(button.transform.localPosition.y < prevPosition){
			button.transform.localPosition += new Vector3(0, 0.2f * Time.deltaTime, 0);
		}else{
			isReady = true;
			button.transform.localPosition = new Vector3(button.transform.localPosition.x, prevPosition, button.transform.localPosition.z);
		}
	}
}
