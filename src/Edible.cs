/*
 * Shrinks and removes the parent object once it has been eaten. A Bite entering this trigger is
 * told it can eat this object, and leaving clears that. After eat(), each frame shrinks the parent
 * toward zero while emitting particles. When the half-second countdown runs out, emission stops,
 * the parent becomes a trigger, and it is destroyed once no particles remain.
 */
using UnityEngine;

public class Edible : MonoBehaviour {
				
	private float countdown = 0.5f;
	private bool eatActive = false;
	private GameObject parent;
	private ParticleEmitter emitter;
	
	private GameObject francis;
	
	// Use this for initialization
	void Start () {
		parent = this.transform.parent.gameObject;
		emitter = GetComponent<ParticleEmitter>();
	}
	
	// Update is called once per frame
	void Update () {
		if (eatActive) {
			parent.transform.localScale = lerp(parent.transform.localScale);
			countdown -= Time.deltaTime;
			emitter.emit = true;			
		} 
		
		if (countdown <= 0.0f) {
			emitter.emit = false;
			parent.GetComponent<Collider>().isTrigger = true;
			if (emitter.particleCount == 0) {
				Destroy(parent);
			}
		}
	}
	
	public void eat() {
		eatActive = true;
	}
	
	private Vector3 lerp(Vector3 fromObject) {
		Vector3 frompos = fromObject;
		// Each axis moves a deltaTime*2 share of the way to zero per frame, so scale 1 at 0.02 s
		// becomes 0.96.
		frompos.x = Mathf.Lerp(frompos.x, 0, Time.deltaTime * 2.0f);
		frompos.y = Mathf.Lerp(frompos.y, 0, Time.deltaTime * 2.0f);
		frompos.z = Mathf.Lerp(frompos.z, 0, Time.deltaTime * 2.0f);
		return frompos;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.GetComponent(typeof(Bite)) != null && !eatActive) {
			Bite bite = (Bite) other.GetComponent(typeof(Bite));
			bite.setCanEat(true, this.gameObject);
		}
	}
	void OnTriggerExit(Collider other) {
		if (other.GetComponent(typeof(Bite)) != null) {
			Bite bite = (Bite) other.GetComponent(typeof(Bite));
			bite.setCanEat(false, null);
		}
	}
}
