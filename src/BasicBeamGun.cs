/*
 * On each left mouse click, spawns one projectile at the Fire point, launches it along this
 * object's right axis at projectileSpeed and removes it after 5 seconds.
 */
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
            clone.GetComponent<Rigidbody2D>().velocity = transform.right * projectileSpeed;
            Destroy(clone, 5);

        }
    }
}
