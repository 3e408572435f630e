using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Mouth : MonoBehaviour
{

    private GameObject francis;

	// Use this for initialization
	void Start ()
	{
	    // The mouth has to be a child of the object that carries Bite.
	    francis = transform.parent.gameObject;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}


    /// <summary>
    /// This runs every physics step while the two overlap, which keeps Bite's 0.5 s target window
    /// refreshed.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.GetComponent<Biteable>() != null)
        {
            francis.GetComponent<Bite>().biteableHit(col.gameObject);
        }
    }
}
