/*
 * Each physics step turns the plane part of the way toward the object found by tagToFollow at
 * Start, then moves it forward along its right axis at flySpeed.
 */
using UnityEngine;

public class BasicPlaneFollow : MonoBehaviour
{
    public float flySpeed;
    public float turnSpeed;
    GameObject player;
    public string tagToFollow;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag(tagToFollow);
    }

    void FixedUpdate()
    {
        Vector3 dif = player.transform.position - transform.position;
        float angle = Mathf.Atan2(dif.y, dif.x) * 180 / Mathf.PI; // get angle
        Quaternion rotationDir = Quaternion.AngleAxis(angle, transform.forward);
        // Slerp with Time.deltaTime * turnSpeed closes a fraction of the gap each step, e.g. a
        // 0.02 s step with turnSpeed 5 covers one tenth of the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationDir, Time.deltaTime * turnSpeed);

        transform.Translate(Vector3.right * flySpeed * Time.deltaTime); //moves plane forward
    }
}
