/*
 * One-shot quake: on first entry it plays a random clip and saves each camera's follow target. For
 * length seconds it then shakes those targets randomly, puts the saved ones back and destroys its
 * own object. With doTheEigi it also moves eigi 100 units right and darkens the main light and
 * skybox tint during the shake.
 */
using UnityEngine;

public class Quaketrigger : MonoBehaviour {

	private bool isTriggered = false;
	private float timer;

	private Camera[] cams = new Camera[3];
	private Vector3[] positions = new Vector3[3];

	public AudioClip[] sounds;
	public float length = 2;

	public GameObject eigi;
	public bool doTheEigi = false;
	public Light mainLight;
	public Camera standardCamera;


	// Use this for initialization
	void Start () {
		cams = (Camera[]) FindSceneObjectsOfType(typeof(Camera));
	}

	void LateUpdate () {
		if(isTriggered && timer < length){
			for(int i=0; i<cams.Length;i++){
				Vector3 pos = cams[i].GetComponent<SmoothFollowTwoPlayers>().getCurrentTarget();
				// Each axis gets up to ±0.5 of noise per frame; the offsets build up on the target
				// until it is restored.
				pos.x += Random.Range(-0.5f, 0.5f);
				pos.y += Random.Range(-0.5f, 0.5f);
				pos.z += Random.Range(-0.5f, 0.5f);
				cams[i].GetComponent<SmoothFollowTwoPlayers>().setCurrentTarget(pos);
			}
			if(doTheEigi && mainLight.intensity >= 0.01f){
				// At 0.1 per second, a light at intensity 1 loses only 0.2 over the default
				// two-second quake.
				mainLight.intensity -= 0.1f * Time.deltaTime;
				standardCamera.GetComponent<Skybox>().material.SetColor("_Tint", Color.Lerp(standardCamera.GetComponent<Skybox>().material.GetColor("_Tint"), new Color(0,0,0,1), Time.deltaTime));
			}
			timer += Time.deltaTime;
		}else if(timer >= length){
			for(int i=0; i<cams.Length;i++){
				cams[i].GetComponent<SmoothFollowTwoPlayers>().setCurrentTarget(positions[i]);
			}
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter () {
		if(!isTriggered){
			if(doTheEigi){
				eigi.transform.position = eigi.transform.position +  Vector3.right *100;
			}
			// Integer Random.Range excludes its upper bound, so any index into sounds is valid
			// when the array is not empty.
			GetComponent<AudioSource>().PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
			isTriggered = true;
			for(int i=0; i<cams.Length;i++){
				positions[i] = cams[i].GetComponent<SmoothFollowTwoPlayers>().getCurrentTarget();
			}
		}
	}
}
