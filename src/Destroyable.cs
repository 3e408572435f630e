/*
 * Lets a Destroy holder break the destroyable object when the hand comes close. Entering this
 * trigger offers this object to the Destroy component, and leaving withdraws it. Once destroy() is
 * called, each frame checks whether the hand is within thicknessOfDestroyable on x. If it is,
 * particles start, the target's alpha fades, and the target is destroyed after 0.5 s.
 */
using UnityEngine;

[RequireComponent(typeof(Collider),typeof(ParticleEmitter),typeof(ParticleAnimator),typeof(ParticleRenderer))]
public class Destroyable : MonoBehaviour {
	
	public GameObject destroyable;
	public GameObject hand;
	private float destroyTimer = 0.5f;
	private bool destroyInitiated = false;
	private bool destroyActive = false;
	public float thicknessOfDestroyable = 1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (destroyInitiated) {
			Vector3 hp = hand.transform.position;
			if (Mathf.Abs(hp.x - transform.position.x) <= thicknessOfDestroyable) {
				initiateDestroy();
			} 
		}
		if (destroyActive && destroyable != null) {
			Color c = destroyable.GetComponent<MeshRenderer>().material.color;
			c.a -= Time.deltaTime * 2f;
			destroyable.GetComponent<MeshRenderer>().material.color = c;			
		} else {
			// Once the destroyed object is gone, the reference compares equal to null, so the fade
			// stops here.
			destroyActive = false;
		}
	}
	
	private void initiateDestroy() {
		Object.Destroy(destroyable, destroyTimer);
		((ParticleEmitter)GetComponent(typeof(ParticleEmitter))).emit = true;
		destroyActive = true;
	}
	
	public void destroy() {
		destroyInitiated = true;
	}
		
	void OnTriggerEnter(Collider other) {
		if (other.GetComponent<Destroy>() != null && !destroyInitiated) {
			Debug.Log("punch me!");
			other.GetComponent<Destroy>().setCanDestroy(this.gameObject);
		}
	}
	void OnTriggerExit(Collider other) {
		if (other.GetComponent<Destroy>() != null ) {
			Debug.Log("punch me no more!");
			other.GetComponent<Destroy>().setCannotDestroy();
		}
	}
}
