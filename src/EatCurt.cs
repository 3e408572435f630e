/*
 * Lets Francis swallow Curt and spit him out through a state machine: None, Eating, Ate, Throwup,
 * Shooting, then None again. One counter times each stage and is reset at every transition. During
 * Eating, Curt shrinks and is pinned above Francis. In Ate, Francis may move until a fresh press
 * or a timeout. Throwup aligns Curt with Francis's facing. Shooting regrows Curt and drives him
 * sideways at fixed speed. isSwallowing is true from Eating through Throwup and blocks bites in
 * Bite.
 */
using UnityEngine;

public class EatCurt : MonoBehaviour
{
    /// <summary>
    /// Found in Start as the object holding the first Destroy component.
    /// </summary>
    GameObject curt;
    public float maxDistance = 4;
    public float eatTime = 0.7f;
    public float timeUntilAutoThrowup = 4;
    public float throwUpTime = 0.4f;
    public bool isSwallowing = false;

    /// <summary>
    /// Set when swallowing starts and cleared when the button is released, so the hold that began
    /// the swallow cannot trigger the spit; Ate needs a fresh press.
    /// </summary>
    private bool buttonDown = false;
    float counter = 0;

    public string eatButton = "Eat";
    public float shootingTime = 1f;
    public float shootingPower = 10f;
    PlayerAnimationController animController;
    PlayerAnimationController animControllerCurt;
    private int direction = 1;
    private ThrowFrancis throwFrancis;
    
    public enum EatStatus
    {
        Eating,
        Ate,
        Throwup,
        Shooting,
        None
    }

    private EatStatus eatStatus = EatStatus.None;
	// Use this for initialization
	void Start ()
	{
	    curt = ((Destroy) (FindSceneObjectsOfType(typeof (Destroy))[0])).gameObject;
	    animController = transform.FindChild("FrancisTest").gameObject.GetComponent<PlayerAnimationController>();
	    animControllerCurt = curt.transform.FindChild("CurtTest").gameObject.GetComponent<PlayerAnimationController>();
	    throwFrancis = curt.gameObject.GetComponent<ThrowFrancis>();
	}

	// Update is called once per frame
	void Update ()
	{
	    if (curt == null)
	    {
	        return;
	    }

        if(Input.GetButtonUp(eatButton))
        {
            buttonDown = false;
        }

	    float distance = Vector3.Magnitude(curt.transform.position - gameObject.transform.position);
	    
	    switch (eatStatus)
	    {
            case EatStatus.None:
	            // A swallow needs Curt within maxDistance, Francis controllable, no throw in
	            // progress and the button held.
	            if (distance <= maxDistance && GetComponent<CharacterMotor>().canControl && throwFrancis.getThrowStatus() == ThrowFrancis.ThrowStatus.None && Input.GetButton(eatButton))
	            {
	                animController.playAnimation(PlayerAnimationController.AnimationName.SWALLOW, 2f);
	                isSwallowing = true;
                    eatStatus = EatStatus.Eating;
                    curt.GetComponent<CharacterMotor>().canControl = false;
                    GetComponent<CharacterMotor>().canControl = false;
                    buttonDown = true;
	            }
	            break;
            case EatStatus.Eating:
	            counter += Time.deltaTime;
                // Shrinks at 2 units per second. From scale 1, x drops below 0 after 0.5 seconds
                // and is snapped to 0.01 each frame until eatTime ends.
                curt.transform.localScale = curt.transform.localScale - Vector3.one*Time.deltaTime*2;
	            if (curt.transform.localScale.x < 0)
	            {
	                curt.transform.localScale = Vector3.one*0.01f;
	            }
                curt.transform.position = transform.position + Vector3.up*1.5f;
	            if (counter >= eatTime)
	            {
	                counter = 0;
	                eatStatus = EatStatus.Ate;
	            }
	            break;
            case EatStatus.Ate:
                counter += Time.deltaTime;
                curt.transform.position = transform.position + Vector3.up * 1.5f;
                GetComponent<CharacterMotor>().canControl = true;
                // Spits on a fresh press or after timeUntilAutoThrowup seconds, 4 by default.
                if ((Input.GetButton(eatButton) && !buttonDown)|| counter >= timeUntilAutoThrowup)
	            {
                    eatStatus = EatStatus.Throwup;
                    animController.playAnimation(PlayerAnimationController.AnimationName.SPIT, 4);
	                counter = 0;
	            }
	            break;
            case EatStatus.Throwup:
                counter += Time.deltaTime;
                GetComponent<CharacterMotor>().canControl = false;
                if (curt.transform.localScale.x >= 1f)
                {
                    curt.transform.localScale = Vector3.one;
                }
                // If Francis faces y between 260 and 280, Curt is turned to 270 and shot in the -x
                // direction; between 80 and 100, he is turned to 90 and shot in the +x direction.
                // Any other angle keeps the previous direction, which starts at 1.
                if (transform.rotation.eulerAngles.y > 260 && transform.rotation.eulerAngles.y < 280)
                {
                    direction = -1;
                    Quaternion rotation = curt.transform.rotation;
                    rotation.eulerAngles = new Vector3(0, 270, 0);
                    curt.transform.rotation = rotation;
                }
                else if (transform.rotation.eulerAngles.y > 80 && transform.rotation.eulerAngles.y < 100)
                {
                    direction = 1;
                    Quaternion rotation = curt.transform.rotation;
                    rotation.eulerAngles = new Vector3(0, 90, 0);
                    curt.transform.rotation = rotation;
                }
                curt.transform.position = transform.position;
                if(counter >= throwUpTime) 
                {
                    // Cleared here, before shooting, so Bite can act again.
                    isSwallowing = false;
                    eatStatus = EatStatus.Shooting;
                    counter = 0;
                    
                }
            break;
            case EatStatus.Shooting:
                counter += Time.deltaTime;
                // Grows at 4 units per second; from 0.01 it reaches 1 in about a quarter second.
                curt.transform.localScale = curt.transform.localScale + Vector3.one*Time.deltaTime*4;
	            if (curt.transform.localScale.x >= 1f)
	            {
	                curt.transform.localScale = Vector3.one;
	            }
                
                GetComponent<CharacterMotor>().canControl = true;
                // The velocity is set every frame, so with the defaults Curt travels at 10 units
                // per second for 1 second.
                curt.GetComponent<CharacterMotor>().SetVelocity(new Vector3(shootingPower * direction, 0, 0));
                animControllerCurt.playAnimation(PlayerAnimationController.AnimationName.FLY, 1);
                if (counter >= shootingTime) 
                {
                    // Stops Curt and gives him back control.
                    curt.GetComponent<CharacterMotor>().SetVelocity(Vector3.zero);
                    curt.GetComponent<CharacterMotor>().canControl = true;
                    animControllerCurt.playAnimation(PlayerAnimationController.AnimationName.IDLE, 1);
                    eatStatus = EatStatus.None;
                    counter = 0;
                }
            break;
	    }
	}

    public EatStatus getEatStatus()
    {
        return eatStatus;
    }
}
