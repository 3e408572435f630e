/*
 * Marks one checkpoint as the current respawn point in the Logger and shows this with an idle
 * animation and a light. Entering the trigger while inactive activates it, spawns the explosion
 * prefab at the entering collider, deactivates the Logger's previous checkpoint and registers this
 * one. Update redraws the look every frame from isActive.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class Checkpoint : MonoBehaviour {

	public bool isActive;
	public GameObject explosionPrefab;
	public GameObject curt, francis;
	public Logger logger;
	
	private Animation anim;
	private GameObject lightChild;
	
	/// <summary>
	/// Read once in Start, before any zeroing, so Update can restore it after inactive frames set
	/// it to 0.
	/// </summary>
	private float prevIntensity;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		
		
		// Parks the idle clip at 0.5 s and disables it, the same pose Update keeps while inactive.
		anim["idle"].time = 0.5f;
		anim["idle"].enabled = false;
		
		lightChild = transform.FindChild("light").gameObject;
		lightChild.active = false;
		prevIntensity = lightChild.transform.FindChild("Point light").GetComponent<Light>().intensity;
		
		if (isActive) {
			logger.setCurrentCheckpoint(this);
		} else {
			lightChild.transform.FindChild("Point light").GetComponent<Light>().intensity = 0;
		}
	}
	
	void Update () {
		if (isActive) {
			anim["idle"].enabled = true;
			lightChild.active = true;
			lightChild.transform.FindChild("Point light").GetComponent<Light>().intensity = prevIntensity;
		} else {
			anim["idle"].time = 0.5f;
			anim["idle"].enabled = false;
			lightChild.active = false;
			lightChild.transform.FindChild("Point light").GetComponent<Light>().intensity = 0;
		}
	}
	
	void OnTriggerEnter (Collider col) {
		if (!isActive) {
			Debug.Log("going in!");
			isActive = true;
			GameObject a = (GameObject) Instantiate(explosionPrefab);
			a.transform.position = col.transform.position;
			if (logger.getCurrentCheckpoint() != null) {
				logger.getCurrentCheckpoint().deactivate();
			}
			logger.setCurrentCheckpoint(this);
		}
	}
		
	public void deactivate() {
		Debug.Log ("Deactivating " + this.gameObject.name);
		isActive = false;
	}
}
