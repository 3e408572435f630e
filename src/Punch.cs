/*
 * Holds a punch flag that other code sets and reads through the two accessors. Start looks up the
 * animation controller on the child CurtTest.
 */
using UnityEngine;

public class Punch : MonoBehaviour {
    bool canDoPunch;
	// Use this for initialization
    public string punchbutton = "Punch";
	public Object punchPrefab;
	public float power = 20f;

	private float cooldown;
	PlayerAnimationController animController;
    void Start () {
        canDoPunch = false;
		cooldown = 0;
		// Throws if there is no child named CurtTest.
		animController = transform.FindChild("CurtTest").gameObject.GetComponent<PlayerAnimationController>();
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public bool getCanDoPunch()
    {
        return canDoPunch;
    }

    public void setCanDoPunch(bool punch)
    {
        canDoPunch = punch;
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        
    }
}
