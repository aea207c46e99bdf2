using UnityEngine;

public class BasicBeamGun : MonoBehaviour
{
    public GameObject projectile;
    public float projectileSpeed;
    public Transform Fire;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject clone = Instantiate(projectile, Fire.position, transform.rotation);
            // Speed is scaled by the frame time of the click frame, so the launch speed varies
            // with frame rate.
            clone.GetComponent<Rigidbody2D>().velocity = transform.right * projectileSpeed * Time.deltaTime;
            Destroy(clone, 5);

        }
    }
}
