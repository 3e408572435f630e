using UnityEngine;

/// <summary>
/// Marks Curt's "curt_hand_punch" and "head" objects for Punchable.
/// </summary>
public class HandScript : MonoBehaviour {
}
