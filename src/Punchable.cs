/*
 * Pushes this rigidbody sideways when it is hit by the punching hand, or by the head while EatCurt
 * is shooting. Start finds the hand and head by name among HandScript objects. Update applies an
 * impulse of power when the hand is within thickness on x during the punch animation and after the
 * one-second cooldown. It applies twice power when the head is within thickness plus 5.
 */
using UnityEngine;

public class Punchable : MonoBehaviour {
	
	private GameObject hand, head;
	private Destroy punch;
	private float currentCooldown = 0;
	private float punchCooldown = 1;
	private EatCurt eatCurt = null;
	
	public AudioClip punchClip;
	
	public float thickness = 1;
	public float power = 10;

	void Start () {
		foreach (HandScript h in FindSceneObjectsOfType(typeof(HandScript))) {
			if (h.gameObject.name == "curt_hand_punch") {
				hand = h.gameObject;
			} else if (h.gameObject.name == "head") {
				head = h.gameObject;
			}
		}
		punch = ((Destroy) FindSceneObjectsOfType(typeof(Destroy))[0]);

		eatCurt = ((EatCurt)FindSceneObjectsOfType(typeof(EatCurt))[0]);
	}

	void Update () {
		currentCooldown += Time.deltaTime;
		Vector3 handPos = hand.transform.position;
		if (Mathf.Abs(handPos.x - transform.position.x) <= thickness &&
		    punch.getAnimationPlaying() && currentCooldown >= punchCooldown) {
			getPunched(power);
		} else if (Mathf.Abs(head.transform.position.x - transform.position.x) <= thickness+5 && eatCurt.getEatStatus() == EatCurt.EatStatus.Shooting) {
            getPunched(power*2);
        }
	}

	private void getPunched(float power) {
		float direction;
		Vector3 handPos = hand.transform.parent.position;
		// The push points away from the hand's parent: a parent left of this object or level with
		// it gives +x.
		if (handPos.x - transform.position.x <= 0) {
			direction = 1;
		} else {
			direction = -1;
		}
        
        
		rigidbody.AddForce(direction * power, 0, 0, ForceMode.Impulse);
		currentCooldown = 0;
	}
	
	void OnCollisionEnter(Collision col) {
		GetComponent<AudioSource>().PlayOneShot(punchClip);
	}
}
