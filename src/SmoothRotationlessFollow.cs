using UnityEngine;

/// <summary>
/// Follows the target on x and height only. z stays pinned to zPosition and rotation is never
/// touched.
/// </summary>
public class SmoothRotationlessFollow : MonoBehaviour {

	public Transform target;
	
	// The distance in the x-z plane to the target
	
	public float distance = 2.0f;
	public float zPosition = 0;

	// the height we want the camera to be above the target
	public float height = 2.0f;
	
	public float heightDamping = 10.0f;
	public float followDamping = 5.0f;

	void Update () {

	    // Early out if we don't have a target
	    if (!target)
	        return;
		
		
		float wantedHeight = target.position.y + height;
		
		float currentHeight = transform.position.y;
		
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		
		// Set the height of the camera
		float wantedPosition = Mathf.Lerp(transform.position.x, target.position.x - distance, followDamping * Time.deltaTime);
		// x trails the target by distance. Mathf.Lerp clamps its factor to 1, so frames longer
		// than 0.2 s snap straight to the wanted x.
		transform.position = new Vector3(wantedPosition, currentHeight, zPosition);

	}
}
