/*
 * Steers a Rigidbody2D by angular velocity so its up axis turns toward target, or away from it
 * when inverted, and moves it along up at flySpeed.
 */
using UnityEngine;

public class BasicPlaneFollow2 : MonoBehaviour
{
    public Transform target;
    public float turnSpeed;
    public float flySpeed;
    public bool inverted;
    
    void FixedUpdate()
    {
        Vector2 direction = (Vector2)target.transform.position - (Vector2)transform.position;
        direction.Normalize();
        if (inverted)
        {
            direction = -direction;
        }
        // The z of the cross product is the sine of the angle from up to the direction, so turning
        // slows as they line up; with up at (0, 1) and the target straight to the right it is -1,
        // a clockwise turn for a positive turnSpeed.
        float rotateAmountZ = Vector3.Cross(direction, -transform.up).z;
        gameObject.GetComponent<Rigidbody2D>().angularVelocity = rotateAmountZ * turnSpeed;
        transform.Translate(Vector3.up * flySpeed * Time.deltaTime);
    }
}
