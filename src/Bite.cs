/*
 * Lets the character bite pulleys, rails, biteable objects and edibles while the bite button is
 * held. OnControllerColliderHit, biteableHit and setCanEat record a target and its kind and open a
 * window in which a bite counts as possible, and Update counts that window down each frame.
 * Starting a pulley, rail or biteable bite copies the target's pulltimer into a countdown and
 * suspends input and gravity. When the countdown runs out, Update drops the target and restores
 * control and the saved gravity. While a bite is under way, the three callbacks return early, so
 * the stored target and kind stay fixed until release.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Bite : MonoBehaviour {
        /// <summary>
        /// Set when a pulley, rail or biteable bite starts and cleared when its countdown ends;
        /// while it is true no new target is accepted.
        /// </summary>
        bool pulltimerStarted; 
        bool bitePossible;
        /// <summary>
        /// Seconds left in the bite window: 0.5 after each contact, float.MaxValue while an edible
        /// is in reach, 0 when setCanEat closes it.
        /// </summary>
        float bitePossibleTimer;
        /// <summary>
        /// Countdown copied from the target's pulltimer at bite start; release happens on the first
        /// frame it is zero or below.
        /// </summary>
        float biteOnTimer;
        private GameObject hit;
        private Vector3 distance;
        enum BiteType { Pully, Rail, Edible, Biteable, None};
        private BiteType type;
        /// <summary>
        /// Seconds since Start or the last release, grown every frame; a bite needs at least 1.2,
        /// so about 1.2 seconds must pass before the first bite and after each release.
        /// </summary>
        private float cooldown;
        private GameObject edible;

        public string biteButton = "Bite";
        private Quaternion startRot;
        /// <summary>
        /// Written back to the motor on every release, because rail and biteable bites set gravity
        /// to zero.
        /// </summary>
        private float prevGravity;
        private PlayerAnimationController animController;
        private EatCurt eatCurt;
        /// <summary>
        /// Set only by pulley bites and cleared on pulley release; while it is non-null, Update
        /// pins the character below it.
        /// </summary>
        private GameObject followObject;

	// Use this for initialization
	void Start () {
        cooldown = 0;
        startRot = transform.rotation;
        // Read once here, so any gravity value set elsewhere after Start is replaced by this one
        // on the next release.
        prevGravity = GetComponent<CharacterMotor>().movement.gravity;
        animController = transform.FindChild("FrancisTest").gameObject.GetComponent<PlayerAnimationController>();
        eatCurt = GetComponent<EatCurt>();
	}

	// Update is called once per frame
	void Update ()
	{
	    if (followObject != null)
	    {
            float mult = 1f;
            Vector3 trans = followObject.transform.position;
            // The character keeps to its current side, 1.5 units off and 3 below. Example: pulley
            // at x=10, character at x=12 gives mult=-1 and x=10+1.5=11.5; a character at x=8 gives
            // mult=1 and x=8.5.
            if (trans.x < gameObject.transform.position.x) mult = -1f;
            gameObject.transform.position = followObject.transform.position - new Vector3(1.5f * mult, 3, 0);
	    }
	    // The timer stops once it is at or below zero, and the window stays shut until a new
	    // contact reopens it.
	    if (bitePossibleTimer > 0)
	    {
	        bitePossibleTimer -= Time.deltaTime;
	    }
	    else
	    {
	        bitePossible = false;
	    }
        if(pulltimerStarted)
        {
            biteOnTimer -= Time.deltaTime;
            // Each release branch resets type to None, so a held button cannot re-bite until a new
            // contact sets the kind again.
            if(biteOnTimer <= 0) 
            {
                switch(type)
                {
                    case BiteType.Rail:
                        {
                            Rail r = hit.GetComponent<Rail>();
                            r.Drop();
                            GetComponent<VariablePlatformInputController>().enabled= true;
                            GetComponent<CharacterMotor>().movement.gravity = prevGravity;
                            GetComponent<CharacterMotor>().SetControllable(true);
                            pulltimerStarted = false;
                            type = BiteType.None;
                            break;
                        }
                    case BiteType.Pully:
                        {
                            Pulley p = hit.GetComponent<Pulley>();
                            p.Drop();
                            GetComponent<VariablePlatformInputController>().enabled= true;
                            GetComponent<CharacterMotor>().movement.gravity = prevGravity;
                            GetComponent<CharacterMotor>().SetControllable(true);
                            // Unlike the other releases, a pulley release also zeroes velocity and
                            // clears followObject, so the character falls from where it hung.
                            GetComponent<CharacterMotor>().SetVelocity(Vector3.zero);
                            pulltimerStarted = false;
                            type = BiteType.None;
                            animController.playAnimation(PlayerAnimationController.AnimationName.BITERELEASE, 3);
                            followObject = null;
                            break;
                        }
                     case BiteType.Biteable:
                     {
                         Biteable b = hit.GetComponent<Biteable>();
                         b.Drop();
                         GetComponent<VariablePlatformInputController>().enabled= true;
                         GetComponent<CharacterMotor>().movement.gravity = prevGravity;
                         GetComponent<CharacterMotor>().SetControllable(true);
                         pulltimerStarted = false;
                         type = BiteType.None;
                         break;
                     }
                }
                // Resetting here makes the 1.2 second wait count from the release.
                cooldown = 0;
            }
        }
        // Edible bites start no countdown and leave cooldown alone, so eat() runs on each frame
        // these conditions hold.
        if (bitePossible && cooldown >= 1.2f && GetComponent<CharacterMotor>().rigidbody.isKinematic && Input.GetButton(biteButton) && !eatCurt.isSwallowing)
        { 
            switch (type)
            {
                case BiteType.Pully:
                    {
                        if (!pulltimerStarted)
                        {
                            animController.playAnimation(PlayerAnimationController.AnimationName.BITEHUNG, 3);
                            Pulley p = (Pulley)hit.gameObject.GetComponent(typeof(Pulley));
                            // Each target decides how long the character stays attached through
                            // its own pulltimer.
                            biteOnTimer = p.pulltimer;
                            p.PullDown();
                            GetComponent<CharacterMotor>().canControl = false;
                            // From here until release, Update places the character below the
                            // pulley each frame.
                            followObject = p.gameObject;
                            
                            pulltimerStarted = true;
                        }
                        break;
                    }
                case BiteType.Rail:
                    {
                        if (!pulltimerStarted)
                        {
                            Rail r = (Rail)hit.gameObject.GetComponent(typeof(Rail));
                            biteOnTimer = r.pulltimer;
                            // The rail is told through a message on the hit object's rigidbody;
                            // DontRequireReceiver means no error is raised if nothing handles
                            // PullRail.
                            hit.rigidbody.SendMessage("PullRail", SendMessageOptions.DontRequireReceiver);
                            GetComponent<VariablePlatformInputController>().enabled= false;
                            GetComponent<CharacterMotor>().movement.gravity = 0;
                            pulltimerStarted = true;
                        }
                        break;
                    }
                case BiteType.Biteable:
                    {
                        if (!pulltimerStarted)
                        {
                            animController.playAnimation(PlayerAnimationController.AnimationName.BITE, 2);
                            Biteable b = (Biteable)hit.gameObject.GetComponent(typeof(Biteable));
                            biteOnTimer = b.pulltimer;
                            CharacterMotor motor = GetComponent<CharacterMotor>();
                            // The motor's current velocity is passed to the biteable.
                            hit.gameObject.GetComponent<Biteable>().BiteOn(motor.movement.velocity);
                            GetComponent<VariablePlatformInputController>().enabled = false;
                            motor.SetControllable(false);
                            // The rotation at bite time is re-captured here and exposed through
                            // getStartRot.
                            startRot = transform.rotation;
                            GetComponent<CharacterMotor>().movement.gravity = 0;
                            pulltimerStarted = true;
                        }
                        break;
                    }
                case BiteType.Edible:
                    if (edible != null)
                    {
                        animController.playAnimation(PlayerAnimationController.AnimationName.BITE, 2);
                        edible.GetComponent<Edible>().eat();
                    }
                    break;
            }
        }
        cooldown += Time.deltaTime;
	}

    /// <summary>
    /// A Pulley is checked before a Rail, so an object carrying both components ends up typed as
    /// Rail.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (pulltimerStarted) return;
        if (hit.gameObject.GetComponent(typeof(Pulley)) != null)
        {
            bitePossible = true;
            bitePossibleTimer = 0.5f;
            this.hit = hit.gameObject;
            type = BiteType.Pully;
        }
        if (hit.gameObject.GetComponent(typeof(Rail)) != null) 
        {
                bitePossible = true;
                bitePossibleTimer = 0.5f;
                this.hit = hit.gameObject;
                type = BiteType.Rail;
        }
    }

    /// <summary>
    /// Receives the biteable object that was touched; it reopens the 0.5 second window just like a
    /// collision.
    /// </summary>
    public void biteableHit(GameObject hit)
    {
        if (pulltimerStarted) return;
        Debug.Log("hit!");
        bitePossible = true;
        bitePossibleTimer = 0.5f;
        this.hit = hit;
        type = BiteType.Biteable;
    }

    /// <summary>
    /// The edible is stored even when canEat is false. True keeps the window open indefinitely, and
    /// false closes it and clears the kind.
    /// </summary>
    public void setCanEat(bool canEat, GameObject edible)
    {
        if (pulltimerStarted) return;
        this.edible = edible;
        if (canEat)
        {
            type = BiteType.Edible;
            bitePossible = true;
            bitePossibleTimer = float.MaxValue;
        }
        else
        {
            type = BiteType.None;
            bitePossible = false;
            bitePossibleTimer = 0;
        }
    }

    public GameObject getEdible()
    {
        return edible;
    }

    public bool getCanEat()
    {
        // True for any open window, including pulley, rail and biteable contacts, not only
        // edibles.
        return bitePossible;
    }

    public Quaternion getStartRot()
    {
        return startRot;
    }

    public string getLastHitName()
    {
        // Returns null until the first contact has been recorded.
        return hit != null ? hit.name : null;
    }
}
