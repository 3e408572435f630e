/*
 * Stops the two player characters from colliding, eases this object's z toward a depth taken from
 * what lies below it, and sends Fall to bridges it runs into. Start takes the first Bite and the
 * first Punch object found in the scene.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterCollider : MonoBehaviour
{
    private GameObject francis;
    private GameObject curt;
    public bool autosetToZero = true;
    private float targetZPosition;

    // Use this for initialization
    void Start()
    {
        // Indexing element 0 throws if no such object exists.
        francis = ((Bite)FindSceneObjectsOfType(typeof(Bite))[0]).gameObject;
        curt = ((Punch)FindSceneObjectsOfType(typeof(Punch))[0]).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        //disable curt&francis colliding
        Physics.IgnoreCollision(francis.collider, curt.collider);
        Physics.IgnoreCollision(curt.collider, francis.collider);

        //raycast to find ground
        Ray ray = new Ray(gameObject.name == "Francis" ? francis.transform.position : curt.transform.position,
            Vector3.down);
        RaycastHit hit;
        // A downward ray of up to 25 units sets the target z: a collider whose name contains
        // "Ground" gives its z plus 4, and one whose name contains "house" gives 0. Any other hit
        // leaves the target unchanged. The ray starts at Francis when this object is named
        // "Francis", and at Curt otherwise.
        if (Physics.Raycast(ray, out hit, 25) && autosetToZero)
        {
            if (hit.collider.name.Contains("Ground"))
                targetZPosition = hit.collider.transform.position.z + 4;
            if (hit.collider.name.Contains("house"))
                targetZPosition = 0;
        }
        // Runs even when autosetToZero is false, easing toward the last target, which starts at 0.
        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, targetZPosition, Time.deltaTime*5));
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.GetComponent(typeof(Bridge)) != null)
        {
            // The message goes to the bridge's rigidbody and needs no receiver.
            hit.rigidbody.SendMessage("Fall", SendMessageOptions.DontRequireReceiver);
        }
    }
}
