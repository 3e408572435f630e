/*
 * When a collider enters or leaves this trigger, shows or hides each Bubble whose owner's name
 * matches the collider's object name. On entry the Bubble is activated with the material chosen by
 * its owner's name, Francis or Curt, only if that material is assigned. On exit it is deactivated
 * whatever the material.
 */
using UnityEngine;

public class BubbleTrigger : MonoBehaviour {
	
	public Material francisPlaneMaterial, curtPlaneMaterial;
	private Bubble[] b;
	private GameObject francis, curt;

	// Use this for initialization
	void Start () {
		b = (Bubble[]) FindSceneObjectsOfType(typeof(Bubble));
		francis = ((EatCurt) FindSceneObjectsOfType(typeof(EatCurt))[0]).gameObject;
		curt = ((ThrowFrancis) FindSceneObjectsOfType(typeof(ThrowFrancis))[0]).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider col) {
		for (int i = 0; i < b.Length; i++) {
			// The match is by name, so any object with the owner's name triggers it.
			if (col.gameObject.name == b[i].getOwner().name) {
				if (b[i].getOwner().name == "Francis" && francisPlaneMaterial != null) {
					b[i].activate( francisPlaneMaterial);
				} else if (b[i].getOwner().name == "Curt" && curtPlaneMaterial != null) {
					b[i].activate(curtPlaneMaterial);
				}
			}
		}
	}
	
	void OnTriggerExit (Collider col) {
		for (int i = 0; i < b.Length; i++) {
			if (col.gameObject.name == b[i].getOwner().name) {
				b[i].deactivate();
			}
		}
	}
}
