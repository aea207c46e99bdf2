/*
 * Handles the player's weapons: a left click fires one projectile from each of Fire1 and Fire2,
 * and space drops a bomb while any remain. Bombs start at zero, and ReloadBomb, run every frame,
 * adds one each bombReload seconds up to maxBombs, with the slider showing the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerShoot : MonoBehaviour
{
    public GameObject projectile;
    public float projectileSpeed;
    public Transform Fire1;
    public Transform Fire2;
    public int maxBombs;
    private int currentBombs;
    public float bombReload;
    private float timer;
    public Slider slider;
    public GameObject bombPrefab;
    // Start is called before the first frame update
    void Start()
    {
        slider.maxValue = maxBombs;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject clone1 = Instantiate(projectile, Fire1.position, transform.rotation);
            GameObject clone2 = Instantiate(projectile, Fire2.position, transform.rotation);
            // Both shots fly along the player's right axis, the same axis playerFly moves it on.
            clone1.GetComponent<Rigidbody2D>().velocity = transform.right * projectileSpeed;
            clone2.GetComponent<Rigidbody2D>().velocity = transform.right * projectileSpeed;
            Destroy(clone1, 5);
            Destroy(clone2, 5);

        }
        if (Input.GetKeyDown("space"))
        {
            if (currentBombs > 0)
            {
                GameObject boom = Instantiate(bombPrefab, gameObject.transform.position, gameObject.transform.rotation);
                currentBombs -= 1;
                slider.value = currentBombs;
                // The bomb object is removed after 2 seconds whatever it hits.
                Destroy(boom, 2);
            }          
        }
        ReloadBomb();
    }
    private void ReloadBomb()
    {
        timer += Time.deltaTime;
        // The timer keeps cycling while bombs are full, so after a drop from full the next bomb
        // comes when the running timer next passes bombReload, anywhere from 0 to bombReload
        // seconds later.
        if (timer > bombReload)
        {
            timer = 0;
            if (currentBombs < maxBombs)
            {
                currentBombs += 1;
                slider.value = currentBombs;               
            }
        }
    }
}
