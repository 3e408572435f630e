/*
 * activateTrigger plays triggerSound. For SPRING it also restarts the "jump" animation and sets
 * the velocity of the CharacterMotor currently standing in the trigger to velocityDirection; DOOR
 * only plays the sound.
 */
using UnityEngine;

public class Triggerable : MonoBehaviour {

	public enum Triggerables {SPRING, DOOR};
	public Triggerables triggerType;

	public AudioClip triggerSound; 

	public Vector3 velocityDirection = new Vector3(0, 35, 0);

	GameObject currentPlayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Stops the clip 0.1 seconds before its end, so the spring holds its pose instead of
		// finishing or looping.
		if(animation["jump"].time >= animation["jump"].length-0.1f){
			animation.Stop();
		}
	}

	public void activateTrigger(){
		GetComponent<AudioSource>().PlayOneShot(triggerSound);
		switch(triggerType){
		case Triggerables.SPRING:
			animation["jump"].time = 0;
			animation.Play("jump");
			if(currentPlayer != null){
				currentPlayer.GetComponent<CharacterMotor>().SetVelocity(velocityDirection);
			}
			break;
		case Triggerables.DOOR:
			break;
		default:
			break;
		}
	}

	void OnTriggerEnter(Collider col) {
		if(col.GetComponent<CharacterMotor>() != null){
			// Only the last character to enter is kept, and any character leaving clears it, even
			// with another still inside.
			currentPlayer = col.gameObject;
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.GetComponent<CharacterMotor>() != null){
			currentPlayer = null;
		}
	}
}
