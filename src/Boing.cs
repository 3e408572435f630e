using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Boing : MonoBehaviour {

	public float impulseX = 100;
	public float impulseY = 100;

	// Use this for initialization
	void Start () {
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Activation entry point; forwards to DoBoing.
	/// </summary>
	void DoActivateTrigger () {
		DoBoing();
	}

	void DoBoing () {
		Debug.Log("BOING!!");
		var rb = (Rigidbody) GetComponent(typeof(Rigidbody));
		// Impulse in the x-y plane only. The defaults push up and to the right.
		rb.AddForce(new Vector3(impulseX, impulseY, 0), ForceMode.Impulse);
	}
}
