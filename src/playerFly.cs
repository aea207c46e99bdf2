/*
 * Flies the player forward along its right axis while turning toward a screen point, the mouse
 * unless overide is set, as PlayerEnterExit does at level end; the scroll wheel changes flySpeed
 * within MinSpeed and MaxSpeed, which Speedometer reads.
 */
using UnityEngine;

public class playerFly : MonoBehaviour
{
    public float turnSpeed;
    public float flySpeed;
    public float MaxSpeed;
    public float MinSpeed;
    public float scrollSpeed;
    public Camera cam;
    public Rigidbody2D rb;
    public Vector2 targetPos;
    public bool overide;

    void FixedUpdate()
    {
        if (!overide)
        {
            targetPos = Input.mousePosition;
        }
        // targetPos is in screen pixels and is turned into a world point through cam each step.
        Vector3 dif = cam.ScreenToWorldPoint(targetPos) - transform.position; // get mouse pos
        float angle = Mathf.Atan2(dif.y, dif.x) * 180 / Mathf.PI; // get angle
        Quaternion rotationDir = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationDir, Time.deltaTime * turnSpeed);

        transform.Translate(Vector3.right * flySpeed * Time.deltaTime); //moves player forward
    }
    // Update is called update frame
    void Update()
    {
        flySpeed += Input.mouseScrollDelta.y * scrollSpeed;
        flySpeed = Mathf.Clamp(flySpeed, MinSpeed, MaxSpeed);
    }
}
