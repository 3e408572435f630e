/*
 * Grows three bubble objects one after another while active and shrinks them in reverse order
 * while inactive. Start saves each bubble's authored scale and then sets it to zero. Each Update
 * eases every scale toward either the saved scale or zero, and stops the chain at the first bubble
 * still far from its goal, so the later ones wait. Material alpha rises at 0.5 per second while
 * active and falls at 1 per second while inactive, and the third bubble's child Plane copies it.
 * activate and deactivate only set state; all animation happens in Update.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{

    /// <summary>
    /// Three entries are assumed: the loops in Update run to 3 and originalScales has length 3. The
    /// first bubble must carry SmoothRotationlessFollow.
    /// </summary>
    public GameObject[] bubbles = new GameObject[3];
    private Vector3[] originalScales;
    private GameObject owner;
    private bool isActive = false;
    private Material planeMaterial;
    private bool isDoubleWidth = false;
    public AudioClip bubblesound;
    private bool[] soundPlayed = new bool[3];

    // Use this for initialization
    void Start()
    {
        SmoothRotationlessFollow follow = (SmoothRotationlessFollow)bubbles[0].GetComponent(typeof(SmoothRotationlessFollow));
        // The owner is the follow target of the first bubble, and its AudioSource plays the bubble
        // sound.
        owner = follow.target.gameObject;
        originalScales = new Vector3[3];
        for (int i = 0; i < bubbles.Length; i++)
        {
            originalScales[i] = bubbles[i].transform.localScale;
            bubbles[i].transform.localScale = Vector3.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3[] scales = new Vector3[3];
        for (int i = 0; i < 3; i++)
        {
            scales[i] = bubbles[i].transform.localScale;
        }
        if (isActive)
        {


            for (int i = 0; i < 3; i++)
            {
                // A factor of deltaTime*(i+1) makes later bubbles close in faster: at 60 fps,
                // bubble 0 covers about 1.7% of the remaining gap per frame and bubble 2 about 5%.
                scales[i].x = Mathf.Lerp(scales[i].x, originalScales[i].x, Time.deltaTime * (i + 1));
                scales[i].y = Mathf.Lerp(scales[i].y, originalScales[i].y, Time.deltaTime * (i + 1));
                scales[i].z = Mathf.Lerp(scales[i].z, originalScales[i].z, Time.deltaTime * (i + 1));
                // The range is 0.8 for bubble 0, 0.4 for bubble 1 and 0 for bubble 2. A bubble
                // more than its range short of full size stops the loop, so the next one does not
                // grow this frame. For bubble 2, any shortfall counts, so the sound plays once as
                // soon as it starts growing.
                float range = 0.2f * (4 - (i * 2));
                if (originalScales[i].magnitude - scales[i].magnitude > range)
                {
                    if (soundPlayed[i] == false && i == 2)
                    {
                        soundPlayed[i] = true;
                        owner.GetComponent<AudioSource>().PlayOneShot(bubblesound);
                    }
                    break;
                }
            }
        }
        else
        {
            // Bubbles shrink from index 2 down, with a range of 0.8, 0.4 and 0. Each must fall to
            // its range before the next lower index shrinks. Bubble 0 uses the factor 3, the same
            // as bubble 2.
            for (int i = 2; i >= 0; i--)
            {
                float timeMult = Time.deltaTime*(i+1);
                if (i == 0) timeMult = Time.deltaTime*3;
                scales[i].x = Mathf.Lerp(scales[i].x, 0, timeMult);
                scales[i].y = Mathf.Lerp(scales[i].y, 0, timeMult);
                scales[i].z = Mathf.Lerp(scales[i].z, 0, timeMult);
                // Lerp toward zero never reaches it, so small scales are snapped to zero.
                if (scales[i].magnitude <= 0.05f)
                {
                    scales[i] = Vector3.zero;
                }
                float range = 0.2f * (i * 2);
                if (scales[i].magnitude > range)
                {
                    break;
                }
            }
        }
        for (int i = 0; i < 3; i++)
        {
            bubbles[i].transform.localScale = scales[i];
            Color col = bubbles[i].GetComponent<MeshRenderer>().material.color;
            if (isActive)
            {
                // The clamp is checked before the step, so alpha can pass 1 or 0 by one frame's
                // step and is clamped on the next frame.
                if (col.a > 1f)
                {
                    col.a = 1f;
                }
                else
                {
                    col.a = col.a + 0.5f * Time.deltaTime;
                }
            }
            else
            {
                if (col.a < 0f)
                {
                    col.a = 0f;
                }
                else
                {
                    col.a = col.a - Time.deltaTime;
                }
            }
            if (i == 2)
            {
                Transform planeTransform = bubbles[i].transform.FindChild("Plane");
                if (planeTransform != null)
                {
                    MeshRenderer planeRenderer = planeTransform.gameObject.GetComponent<MeshRenderer>();
                    // The plane receives the material passed to activate once, and its alpha
                    // follows the largest bubble.
                    if (planeMaterial != null)
                    {
                        planeRenderer.material = planeMaterial;
                        planeMaterial = null;
                    }
                    //Copy alpha from bubble for our plane
                    Color planeCol = planeRenderer.material.color;
                    planeCol.a = col.a;
                    bubbles[i].transform.FindChild("Plane").GetComponent<MeshRenderer>().material.color = planeCol;
                }
            }

            bubbles[i].GetComponent<MeshRenderer>().material.color = col;
        }
    }

    /// <summary>
    /// The given material is applied to the plane on the next Update and then dropped.
    /// </summary>
    public void activate(Material planemat)
    {
        isActive = true;
        planeMaterial = planemat;
    }

    /// <summary>
    /// Lets the bubble sound play again on the next activation.
    /// </summary>
    public void deactivate()
    {
        isActive = false;
        for (int i = 0; i < 3; i++)
        {
            soundPlayed[i] = false;
        }
    }

    public GameObject getOwner()
    {
        return owner;
    }
}
