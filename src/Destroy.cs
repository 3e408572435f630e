/*
 * Plays a punch animation on a button press every second or so and destroys a registered target
 * after a short delay. The animation is gated by cooldown; destruction needs setCanDestroy to have
 * stored a target first.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
        private bool destroyStarted;
        private bool destroyPossible;
        private GameObject hit;
        private float cooldown;
        private PlayerAnimationController animController;
        private bool animationPlaying;
        private CharacterMotor motor;
        /// <summary>
        /// The first destruction waits 0.5 seconds; finishDestroy sets 0.2, so later ones wait 0.2.
        /// </summary>
        private float destroyStartedWaitTimer = 0.5f;

        public string destroyButton = "Destroy";

	// Use this for initialization
	void Start () {
        motor = GetComponent<CharacterMotor>();
        animController = transform.FindChild("CurtTest").gameObject.GetComponent<PlayerAnimationController>();
        
	}
	
	// Update is called once per frame
	void Update () {
		// Checked before startDestroy, so both can fire on the same frame; startDestroy then
		// resets cooldown as well.
		if(cooldown > 1 && Input.GetButton(destroyButton) && !motor.IsJumping()) 
        {
		    animController.playAnimation(PlayerAnimationController.AnimationName.PUNCH, 2);
		    cooldown = 0;
			animationPlaying = true;
		}

		else if (cooldown >= 1f) 
		{
			animationPlaying = false;
		}
        if (!destroyStarted && destroyPossible && Input.GetButton(destroyButton) && !motor.IsJumping())
        {
            startDestroy();
        }
        if(destroyStarted)
        {
            destroyStartedWaitTimer -= Time.deltaTime;
            if (destroyStartedWaitTimer <= 0)
            {
                finishDestroy();
            }
        }
        cooldown+=Time.deltaTime;
	}

    void startDestroy() 
    {
        Debug.Log("destroystarted");
        cooldown = 0;
        destroyStarted = true;
        destroyPossible = false;
    }

    void finishDestroy()
    {
        Debug.Log("finishdestroy");
        destroyStarted = false;
        // setCanDestroy only stores objects that carry Destroyable.
        if (hit != null) hit.GetComponent<Destroyable>().destroy();
        destroyStartedWaitTimer = 0.2f;
    }

    public void setCanDestroy(GameObject destroyable)
    {
        // An object without Destroyable is ignored, leaving the previous target and flag as they
        // were.
        if (destroyable.GetComponent<Destroyable>() != null)
        { 
            destroyPossible = true;
            hit = destroyable; 
        }
    }

    public void setCannotDestroy()
    {
        destroyPossible = false;
        hit = null;
    }

    public bool getCanDestroy()
    {
        return destroyPossible;
    }

    public bool getDestroyStarted()
    {
        return destroyStarted;
    }

    public bool getAnimationPlaying()
	{
		return animationPlaying;
	}
}
