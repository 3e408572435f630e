/*
 * Goal pickup: spins the child "zuckerl" and waits for Curt and Francis to both be inside. It then
 * deactivates both players through the Logger, starts particles and swaps the camera's audio for
 * clip. Last it fades in "invisPlane" and, once that is opaque, "textPlane".
 */
using UnityEngine;

public class ZuckerlScript : MonoBehaviour {

	public float rotationSpeed = 1;
	public Light mainLight;

	public Camera standardCamera;
	private bool isActive = false;
	private Material invisPlaneMat;
	private Material textPlaneMat;
	private bool hasEnded = false;
	/// <summary>
	/// Players are counted only until activation; after that, entering and leaving are ignored.
	/// </summary>
	private int numPlayers = 0;

	public Logger logger;
	public AudioClip clip;

	// Use this for initialization
	void Start () {
		invisPlaneMat = transform.FindChild("invisPlane").GetComponent<MeshRenderer>().material;
		textPlaneMat = transform.FindChild("textPlane").GetComponent<MeshRenderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		transform.FindChild("zuckerl").transform.RotateAround(Vector3.up, rotationSpeed*Time.deltaTime);
		if(isActive){
			if(invisPlaneMat.color.a >= 1){
				hasEnded = true;
			}else{
				// At 0.5 alpha per second, a plane starting at 0 is opaque after about two
				// seconds; its colour is forced to white.
				invisPlaneMat.color = new Color(1,1,1,invisPlaneMat.color.a + Time.deltaTime*0.5f);
			}
		}
		// The text fade waits until invisPlane reaches alpha 1.
		if(hasEnded){
			if(textPlaneMat.color.a >= 1){
			}else{
				textPlaneMat.color = new Color(1,1,1,textPlaneMat.color.a + Time.deltaTime*0.5f);
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if(!isActive){
			if(col.name == "Curt" || col.name == "Francis"){
				numPlayers++;
				if(numPlayers >= 2){
					isActive = true;
					logger.getPlayer("Curt").active = false;
					logger.getPlayer("Francis").active = false;
					GetComponent<ParticleEmitter>().emit = true;
					standardCamera.GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().PlayOneShot(clip);
				}
			} 
		}
	}
	void OnTriggerExit(Collider col){
		if(!isActive){
			if(col.name == "Curt" || col.name == "Francis"){
				numPlayers--;
			} 
		}
	}
}
