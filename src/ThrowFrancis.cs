using UnityEngine;

/// <summary>
/// Curt picks Francis up and throws him the way he faces. EatCurt waits while this is not None.
/// </summary>
public class ThrowFrancis : MonoBehaviour
{
    GameObject francis;
    public float maxDistance = 4;
    public float throwTime = 1f;
    public float throwPower = 15f;
    public string throwButton = "Throw";

    private bool buttonDown = false;
    float counter = 0;
    private EatCurt eatCurt;

    public enum ThrowStatus
    {
        Carrying,
        Throwing,
        None
    }

    private ThrowStatus throwStatus = ThrowStatus.None;

	// Use this for initialization
	void Start ()
	{
	    eatCurt = (EatCurt) FindSceneObjectsOfType(typeof (EatCurt))[0];
	    francis = eatCurt.gameObject;
	}

	// Update is called once per frame
	void Update ()
	{
        if (Input.GetButtonUp(throwButton))
        {
            buttonDown = false;
        }

	    float distance = Vector3.Magnitude(francis.transform.position - gameObject.transform.position);

	    switch (throwStatus)
	    {
            case ThrowStatus.None:
                // A pick-up needs Francis in range, control, and Francis not being eaten.
                if (distance <= maxDistance && GetComponent<CharacterMotor>().canControl && eatCurt.getEatStatus() == EatCurt.EatStatus.None && Input.GetButton(throwButton))
                {
                    throwStatus = ThrowStatus.Carrying;
                    francis.GetComponent<CharacterMotor>().canControl = false;
                    // The same press must not also throw; the button must be released first.
                    buttonDown = true;
                }
                break;
            case ThrowStatus.Carrying:
                francis.transform.position = transform.position + Vector3.up * 2;
                if (Input.GetButton(throwButton) && !buttonDown)
                {
                    float direction = transform.rotation.eulerAngles.y > 260 && transform.rotation.eulerAngles.y < 280 ? -1 : 1;
                    francis.GetComponent<CharacterMotor>().SetVelocity(new Vector3(throwPower * direction, throwPower, 0));
                    throwStatus = ThrowStatus.Throwing;
                    counter = 0;
                }
                break;
            case ThrowStatus.Throwing:
                counter += Time.deltaTime;
                if (counter >= throwTime)
                {
                    resetThrowStatus();
                }
                break;
	    }
	}

    public ThrowStatus getThrowStatus()
    {
        return throwStatus;
    }

    public void resetThrowStatus()
    {
        throwStatus = ThrowStatus.None;
        counter = 0;
        francis.GetComponent<CharacterMotor>().canControl = true;
    }
}
