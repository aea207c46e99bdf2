/*
 * Flies a plane toward the object tagged tagToFollow, then away from it, in repeating cycles.
 * Update flips swing between 1 and -1 on a timer, and FixedUpdate scales the offset to the target
 * by swing before computing the heading.
 */
using UnityEngine;

public class OutInManuver : MonoBehaviour
{
    public float flySpeed;
    public float turnSpeed;
    GameObject player;
    private float timer;
    public float swingTime;
    public float swing;
    public string tagToFollow;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag(tagToFollow);
        
    }

    void FixedUpdate()
    {
        Vector3 dif = player.transform.position - transform.position;
        // Multiplying by -1 turns the angle from Atan2 around by 180 degrees, so the plane heads
        // straight away.
        dif = dif * swing;
        float angle = Mathf.Atan2(dif.y, dif.x) * 180 / Mathf.PI; // get angle
        Quaternion rotationDir = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationDir, Time.deltaTime * turnSpeed);

        transform.Translate(Vector3.right * flySpeed * Time.deltaTime); //moves plane forward
    }
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= swingTime)
        {
            // After the first switch, -1 lasts 1 second and 1 lasts 3 seconds; any starting value
            // other than 1 switches to 1.
            if(swing == 1)
            {
                swing = -1;
                swingTime = 1;
            }
            else
            {
                swing = 1;
                swingTime= 3;
            }
            timer = 0;
        }
    }
}
