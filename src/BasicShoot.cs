/*
 * Spawns a projectile at Firepoint every timeBetweenShot seconds with this object's rotation; this
 * code sets no velocity on it.
 */
using UnityEngine;

public class BasicShoot : MonoBehaviour
{
    public Transform Firepoint;
    public GameObject projectile;
    public float timeBetweenShot;
    private float timer;

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= timeBetweenShot)
        {

            Instantiate(projectile, Firepoint.position, transform.rotation);
            timer = 0;
        }
    }
}
