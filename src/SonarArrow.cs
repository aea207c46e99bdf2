/*
 * Keeps the radar arrow on the player and turns it so its up axis points at goal, which
 * BombDestructable switches to the Circinae.
 */
using UnityEngine;

public class SonarArrow : MonoBehaviour
{
    public Transform goal;
    public Transform player;
    public float rotSpeed;
    public Rigidbody2D rb;
    // Update is called once per frame
    void Update()
    {
        // The direction uses the arrow's position from before it moves to the player this frame.
        Vector2 direction = (Vector2)goal.position - (Vector2)transform.position;
        direction.Normalize();
        float rotateAmountZ = Vector3.Cross(direction, -transform.up).z;
        transform.position = player.position;
        rb.angularVelocity = rotateAmountZ * rotSpeed;
    }
}
