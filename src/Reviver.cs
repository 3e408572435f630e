/*
 * Respawns players at the Logger's current checkpoint and re-aims the cameras after deaths and
 * revivals. DeathZone calls playerDied, which points a triggered camera at the survivor. Update
 * then revives both at once when none is alive, resetting every Bridge. When one is alive, it
 * revives the dead one only once the survivor is within 20 units of the checkpoint. revive moves
 * the player, raises the alive status one step and calls resetCamera, which sets the camera
 * targets from that status.
 */
using UnityEngine;

public class Reviver : MonoBehaviour {

	private GameObject curt;
	private GameObject francis;
	private Logger logger;
	
	public Camera standardCamera;
	public AudioClip deathSound;
	
	private InBetweenScript ibs;

	void Start () {
		curt = ((ThrowFrancis) FindSceneObjectsOfType(typeof(ThrowFrancis))[0]).gameObject;
	    	francis = ((EatCurt) FindSceneObjectsOfType(typeof(EatCurt))[0]).gameObject;
		logger = GetComponent<Logger>();
		
		ibs = standardCamera.GetComponent<InBetweenScript>();
	}

	// Update is called once per frame
	void Update () {
		if (logger.getAliveStatus() != Logger.AliveStatus.BOTH) {
			GameObject playerToRevive = null;
			GameObject aliveCharacter = logger.getAliveStatus() == Logger.AliveStatus.FRANCIS ? francis : curt;
			switch (logger.getAliveStatus()) {
				case Logger.AliveStatus.NONE:
					// The first call turns NONE into CURT and the second turns CURT into BOTH, so
					// the status ends as BOTH.
					revive(curt);
					revive(francis);
					foreach(Bridge bridge in FindSceneObjectsOfType(typeof(Bridge))) {
						bridge.reset();
					}
					break;
				case Logger.AliveStatus.FRANCIS:
					playerToRevive = curt;
					break;
				case Logger.AliveStatus.CURT:
					playerToRevive = francis;
					break;
			}
			if (playerToRevive != null && checkpointNear(aliveCharacter)) {
				revive(playerToRevive);
			}
		}
	}
	
	private bool checkpointNear(GameObject revivingPlayer) {
		// The distance is measured from the living player, not the dead one.
		return Vector3.Distance(revivingPlayer.transform.position, logger.getCurrentCheckpoint().gameObject.transform.position) < 20;
	}
	
	public void playerDied() {
		if (logger.getIsTriggeredCamera() != null) {
			string s = string.Empty;
			// If Francis is alive, Curt is the one who died, so the stored targets become Francis
			// twice and Curt plays the death sound.
			if (logger.isAlive("Francis")) {
				logger.getIsTriggeredCamera().setPrevTargets(new Transform[]{francis.transform, francis.transform});
				s = "Curt";
				curt.GetComponent<AudioSource>().PlayOneShot(deathSound);
			} else if (logger.isAlive("Curt")) {
				logger.getIsTriggeredCamera().setPrevTargets(new Transform[]{curt.transform, curt.transform});
				s = "Francis";
				francis.GetComponent<AudioSource>().PlayOneShot(deathSound);
			}
			logger.getIsTriggeredCamera().removePlayer(s);
		}
		Debug.Log ("player died");
		resetCamera();
	}
		
	private void revive(GameObject player) {
		Debug.Log("reviving " + player.name);
		player.GetComponent<CharacterMotor>().movement.velocity = Vector3.zero;
		player.GetComponent<CharacterMotor>().canControl = true;
		// Places the player 3 units above the checkpoint with a random x offset between -1.5 and
		// 1.5.
		player.transform.position = logger.getCurrentCheckpoint().transform.position + new Vector3(Random.Range(-1.5f, 1.5f), 3.0f, 0.0f);
		
		switch (logger.getAliveStatus()) {
			case Logger.AliveStatus.NONE:
				logger.setAliveStatus(player.name == curt.name ? Logger.AliveStatus.CURT : Logger.AliveStatus.FRANCIS);
				break;
			case Logger.AliveStatus.CURT:
			case Logger.AliveStatus.FRANCIS:
				logger.setAliveStatus (Logger.AliveStatus.BOTH);
				break;
		}
		
		if (logger.getAliveStatus() == Logger.AliveStatus.BOTH) {
			// With no third argument, IgnoreCollision ignores, so the two players pass through
			// each other once both are alive.
			Physics.IgnoreCollision(francis.GetComponent<Collider>(), curt.GetComponent<Collider>());
			Physics.IgnoreCollision(curt.GetComponent<Collider>(), francis.GetComponent<Collider>());
			curt.GetComponent<ThrowFrancis>().resetThrowStatus();
		}
		resetCamera();
	}
	
	
	private void resetCamera() {
		TargetSwitcher activeSwitcher = null;
		// Starts with both players, and a single survivor replaces the dead player's slot, so CURT
		// gives curt, curt.
		Transform[] prevTargets = new Transform[]{curt.transform, francis.transform};
		// Only the first active TargetSwitcher found is updated.
		foreach(TargetSwitcher t in FindSceneObjectsOfType(typeof(TargetSwitcher))) {
			if (t.isActive) {
				activeSwitcher = t;
				break;
			}
		}
		if (activeSwitcher == null) {
			ibs.target1 = curt.transform;
			ibs.target2 = francis.transform;
			switch (logger.getAliveStatus()) {
				case Logger.AliveStatus.CURT:
					ibs.target2 = curt.transform;
					prevTargets[1] = curt.transform;
					Debug.Log("alive status: curt");
					break;
				case Logger.AliveStatus.FRANCIS:
					ibs.target1 = francis.transform;
					prevTargets[0] = francis.transform;
					Debug.Log("alive status: francis");
					break;
			}
			if (logger.getIsTriggeredCamera() != null) {
				logger.getIsTriggeredCamera().setPrevTargets(prevTargets);
			}
		} else {
			// Holds the same values as prevTargets, but goes to the active switcher while
			// prevTargets goes to the triggered camera.
			Transform[] prev = new Transform[2];
			prev[0] = curt.transform;
			prev[1] = francis.transform;
			switch (logger.getAliveStatus()) {
				case Logger.AliveStatus.CURT:
					prev[1] = curt.transform;
					prevTargets[1] = curt.transform;
					Debug.Log ("alive status: curt");
					break;
				case Logger.AliveStatus.FRANCIS:
					prev[0] = francis.transform;
					prevTargets[0] = francis.transform;
					Debug.Log ("alive status: francis");
					break;
			}
			if (logger.getIsTriggeredCamera() != null) {
				logger.getIsTriggeredCamera().setPrevTargets(prevTargets);
			}
			activeSwitcher.setPrevTargets(prev);
		}
	}
}
