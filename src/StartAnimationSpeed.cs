using UnityEngine;

/// <summary>
/// Keeps the default animation clip running at animationspeed; it is set every frame, so Inspector
/// changes apply while running.
/// </summary>
public class StartAnimationSpeed : MonoBehaviour {

	public float animationspeed;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		animation[animation.clip.name].speed = animationspeed;
	}
}
