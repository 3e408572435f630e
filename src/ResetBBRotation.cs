/*
 * Sets this object's world rotation to zero Euler angles once, when Start runs.
 */
using UnityEngine;
 
public class ResetBBRotation : MonoBehaviour {
 
    void Start () {
        Quaternion currentRotation = transform.rotation;
        currentRotation.eulerAngles = Vector3.zero;
        transform.rotation = currentRotation;
    }
 
    void Update () {
        
    }
}
