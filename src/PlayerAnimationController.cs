using UnityEngine;

/// <summary>
/// On a player's model; plays the clip named after the animation, in lower case.
/// </summary>
[RequireComponent(typeof(Animation))]
public class PlayerAnimationController : MonoBehaviour {

	public enum AnimationName { IDLE, BITE, BITEHUNG, BITERELEASE, PUNCH, SWALLOW, SPIT, FLY };

	public void playAnimation(AnimationName name, float speed) {
		string clip = name.ToString().ToLower();
		animation[clip].speed = speed;
		animation.Play(clip);
	}
}
