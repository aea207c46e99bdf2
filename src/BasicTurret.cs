/*
 * Turns a turret toward a target and fires bullets on a timer. An enemy turret finds the Player
 * object once at Start, while a player turret searches every physics step for the nearest
 * EnemyPlane. shoot rotates the Rigidbody2D by angular velocity and, once the timer passes
 * shootInterval, launches a bullet along the turret's up axis and removes it after bulletLife
 * seconds.
 */
using UnityEngine;

public class BasicTurret : MonoBehaviour
{
    public float turnSpeed;
    private GameObject target;
    public float shootInterval;
    public GameObject bulletPrefab;
    public float projectileSpeed;
    public Transform firePoint;
    private float timer;
    public bool PlayerTurret;
    public float bulletLife = 5;

    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerTurret)
        {
            target = GameObject.FindGameObjectWithTag("Player");
        }
        // The int overload returns 10 to 99 and integer division truncates, giving a start of -1
        // to -9, e.g. 57 / -10 = -5, so turrets fire their first shots at staggered times.
        timer = Random.Range(10,100) / -10;
    }

    void FixedUpdate()
    {
        if (PlayerTurret)
        {
            findNearestEnemy();
        }
        if (target != null)
        {
            shoot();
        }
    }
    void findNearestEnemy()
    {

        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("EnemyPlane");
        float closestDistance = Mathf.Infinity;
        GameObject closestTarget = null;
        foreach (var go in gos)
        {
            // Squared distance is enough for comparing and skips a square root.
            float currentDistance = (go.transform.position - gameObject.transform.position).sqrMagnitude;
            if (currentDistance < closestDistance)
            {                                                                  // if distance is lower than last time
                closestDistance = currentDistance;
                closestTarget = go;
            }
        }
        // Stays null when no EnemyPlane exists, which makes FixedUpdate skip shooting.
        target = closestTarget;
    }
    private void shoot()
    {
        Vector2 direction = (Vector2)target.transform.position - (Vector2)transform.position;
        direction.Normalize();
        float rotateAmountZ = Vector3.Cross(direction, -transform.up).z;
        gameObject.GetComponent<Rigidbody2D>().angularVelocity = rotateAmountZ * turnSpeed;
        timer += Time.deltaTime;
        if(timer > shootInterval)
        {
            timer = 0;
            var clone = Instantiate(bulletPrefab, firePoint.position, transform.rotation);
            clone.GetComponent<Rigidbody2D>().velocity = transform.up * projectileSpeed * Time.deltaTime;
            Destroy(clone, bulletLife);
        }
    }
}
