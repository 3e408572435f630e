using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow Two Players")]
[RequireComponent(typeof(InBetweenScript))]
public class SmoothFollowTwoPlayers : MonoBehaviour {

	InBetweenScript ibs;
	Transform currentTarget;
	
	// the distance that the camera will have to the target. For calculation, it will be clamped between min and max inclusively.
	public float minDistance = 20;
	public float maxDistance = 100;
	public float distanceMultiplier = 10;

	//if true, the camera will always have the same distance to the target (defined by fixedDistance).
	public bool isFixedDistance = false;
	public float fixedDistance = 0;

	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float followDamping = 2.0f;
	private float currentDistance;
	private Vector3 lookatTarget;


	// Use this for initialization
	void Start () { 
	}
	
	// Update is called once per frame (after update)
	void LateUpdate () {
		// Fetched here rather than in Start because InBetweenScript creates its object in its own
		// Start, and every Start has run before any LateUpdate.
		if(ibs == null){
			ibs = (InBetweenScript) GetComponent(typeof(InBetweenScript));
			currentTarget = ibs.getObject().transform;
		}
	    // Early out if we don't have a target
	    Transform t = currentTarget;
	    if (!t)
	        return;

		// Eases toward the wanted distance at rate 2 per second instead of jumping when the
		// separation changes.
		currentDistance = Mathf.Lerp(currentDistance, getCurrentDistance(), Time.deltaTime * 2);

		// Calculate the current rotation angles
		float wantedRotationAngle = t.eulerAngles.y;
		float wantedHeight = t.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		Vector3 wantedPosition = t.position;
			// Backs off along the damped yaw, so the camera swings around rather than snapping.
			wantedPosition -= currentRotation * Vector3.forward * currentDistance;
		// Set the height of the camera
		transform.position = new Vector3(wantedPosition.x, currentHeight, wantedPosition.z);
		
		// Always look at the target
		lookatTarget = Vector3.Lerp(lookatTarget, t.position, Time.deltaTime/followDamping);
		transform.LookAt (t);
	}

	public void setDistance(float distance){
		fixedDistance = distance;
	}

	/// <summary>
	/// Valid only after the first LateUpdate has set currentTarget.
	/// </summary>
	public Vector3 getCurrentTarget(){
		return currentTarget.position;
	}
	/// <summary>
	/// Moves the shared midpoint object itself. InBetweenScript.Update rewrites it every frame, so
	/// callers must reapply an offset each frame to keep it.
	/// </summary>
	public void setCurrentTarget(Vector3 t){
		currentTarget.position = t;
	}

	public float getCurrentDistance(){
		if(isFixedDistance){
			return fixedDistance;
		}
		// With multiplier 10, the /10 cancels: separation 30 gives 30, separation 5 is raised to
		// minDistance 20, and separation 150 is capped at 100.
		return Mathf.Min(maxDistance, Mathf.Max((distanceMultiplier*Mathf.Abs(GetComponent<InBetweenScript>().getLength()))/10, minDistance));
	}
}
