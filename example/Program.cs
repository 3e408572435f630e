using UnityEngine;

/// <summary>
/// The start: builds the level, then plays a few seconds with scripted input. The players walk apart
/// (split screen), Francis walks off the ledge into the death zone, Curt walks back to the
/// checkpoint and Francis comes back there.
/// </summary>
public static class Program {

	public static void Main () {
		Level level = new Level();
		level.AddDeathZone(new Vector3(0, -15, 0), new Vector3(400, 10, 40));

		for (int frame = 0; frame <= 600; frame++) {
			float t = frame * Time.deltaTime;
			Input.SetAxis("HorizontalC", t > 0.5f && t < 4.5f ? -1 : t > 6 && t < 8.5f ? 1 : 0);
			Input.SetAxis("HorizontalF", t > 0.5f && t < 5 ? 1 : 0);
			level.Frame();
			if (frame % 25 == 0) {
				Debug.Log(string.Format("t={0:F1}s Curt {1} Francis {2} alive: {3} camera: {4}", t, level.curt.transform.position,
					level.francis.transform.position, level.logger.getAliveStatus(), level.mainCam.enabled ? "main" : "split screen"));
			}
		}
	}
}
