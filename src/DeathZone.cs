/*
 * When either player enters, matched by name, it takes away that player's control, lowers the
 * Logger's alive status and calls Reviver.playerDied.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour {
	
	public GameObject curt, francis;
	public Logger logger;
	
	// Use this for initialization
	void Start () {
	    
	}
	
	
	void OnTriggerEnter (Collider col) {
		if (col.gameObject.name == curt.name || col.gameObject.name == francis.name) {
			col.GetComponent<CharacterMotor>().canControl = false;
			switch (logger.getAliveStatus()) {
				case Logger.AliveStatus.CURT:
				case Logger.AliveStatus.FRANCIS:
					logger.setAliveStatus(Logger.AliveStatus.NONE);
					break;
				case Logger.AliveStatus.BOTH:
					// With both alive, the other player survives: Curt's death leaves FRANCIS, and
					// any other entrant leaves CURT.
					logger.setAliveStatus(col.gameObject.name == curt.name ? Logger.AliveStatus.FRANCIS : Logger.AliveStatus.CURT);
					break;
			}
			logger.GetComponent<Reviver>().playerDied();
		}
	}
	
}
