/*
 * Moves a created GameObject, "inbetween_object", to the midpoint between target1 and target2,
 * raised by half of height, for a camera to follow. getLength returns that distance with a sign
 * set by the targets' x order.
 */
using UnityEngine;

public class InBetweenScript : MonoBehaviour {

	public Transform target1;
	public Transform target2;
	public float height;

	public float maxDistance = 50;

	GameObject target;
	Vector3 position;
	float length;

	// Use this for initialization
	void Start () {
		position = new Vector3(0, height, 0);
		target = new GameObject("inbetween_object");
	}
	
	// Update is called once per frame
	void Update () {
		position = calcVector();
		length = position.magnitude;
		// For example, with target2 at (0,0,0), target1 at (10,0,0) and height 4, position is
		// (10,4,0) and the object sits at (5,2,0).
		Vector3 result = target2.position + position/2;
		target.transform.position = result;
	}

	private Vector3 calcVector(){
		return new Vector3(target1.position.x - target2.position.x, target1.position.y - target2.position.y + height, target1.position.z - target2.position.z);
	}

	public GameObject getObject(){
		return target;
	}

	public Vector3 getPosition(){
		return position;
	}

	public float getLength(){
		// Negative when target1 lies to the right of target2; SplitscreenHandler reads this sign.
		if(target1.position.x > target2.position.x){
			return -length;
		}
		return length;
	}
}
