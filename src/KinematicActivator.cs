/*
 * Unity still sends trigger messages to this disabled component, so the enabled check gates them.
 * After being enabled, the first listed object entering gets a kinematic rigidbody and the
 * component switches off.
 */
using UnityEngine;

public class KinematicActivator : MonoBehaviour
{
    public GameObject[] allowedGameObjects = new GameObject[1];
    public Component[] allowedComponents = new Component[1];

    // Use this for initialization
    void Start()
    {
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (enabled && System.Array.IndexOf(allowedGameObjects, col.gameObject) >= 0)
        {
            col.rigidbody.isKinematic = true;
            enabled = false;
        }
    }
}
