/*
 * Fades the mesh toward the transparency alpha while any CharacterCollider is inside its trigger,
 * and back toward opaque otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MakeInvisible : MonoBehaviour {

	MeshRenderer target;

	/// <summary>
	/// This is a count rather than a flag, so one of two players leaving keeps the mesh faded.
	/// </summary>
	int numPlayersInside = 0;

	public float transparency = 0.7f;
	public float blendspeed = 2.0f;
	
	// Use this for initialization
	void Start () {
		target = (MeshRenderer) GetComponent(typeof(MeshRenderer));
	}
	
	// Update is called once per frame
	void Update () {
		if(numPlayersInside > 0){
			Color wantedTint = target.material.color;
			// Each frame closes blendspeed times deltaTime of the remaining gap, for example 4% at
			// 50 fps, so alpha nears its goal gradually.
			wantedTint.a = Mathf.Lerp(target.material.color.a, transparency, Time.deltaTime*blendspeed);
			target.material.color = wantedTint;
		}else{
			Color wantedTint2 = target.material.color;
			wantedTint2.a = Mathf.Lerp(target.material.color.a, 1, Time.deltaTime*blendspeed);
			target.material.color = wantedTint2;
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.GetComponent(typeof(CharacterCollider)) != null){
			numPlayersInside--;
		}
	}
	void OnTriggerEnter(Collider col) {
		if(col.GetComponent(typeof(CharacterCollider)) != null){
			numPlayersInside++;
		}
	}
	
}
