/*
 * Bobs the object up and down and scrolls its main texture sideways to animate a wave.
 */
using UnityEngine;

public class WaveScript : MonoBehaviour {

	Material mat;
	public enum Direction {LEFT, RIGHT};
	public Direction direction = Direction.RIGHT;
	public float speed = 1.0f;
	public float height = 1.0f;
	public float timeRandom = 0.2f;

	// Use this for initialization
	void Start () {
		mat = GetComponent<MeshRenderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		// speed is divided by 100, so the default 1 scrolls the offset 0.01 per second, negated
		// for LEFT.
		float speedNormalized = speed/100;
		
		if(direction == Direction.LEFT){
			speedNormalized *= -1;
		}
		// Adding sine times deltaTime each frame sums to a cosine, so the object swings over about
		// 2×height every 2π seconds; timeRandom shifts the phase.
		transform.position = transform.position + Vector3.up*Mathf.Sin(Time.time+timeRandom)*height*Time.deltaTime;
		mat.SetTextureOffset("_MainTex", mat.GetTextureOffset("_MainTex") + new Vector2( (speedNormalized * Time.deltaTime), 0 ));
	}
}
