/*
 * Runs the start and end of a level around the Circinae object. startLevel pins the player to the
 * Circinae for 2 seconds with flight control off, then hands control to playerFly, and keeps the
 * Circinae flying inverted for 10 more seconds. Touching a FriendlyPlane after goal.baseDestroyed
 * starts endLevel, which may unlock the next level, steers the player toward the Circinae and
 * loads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerEnterExit : MonoBehaviour
{
    public playerFly _playerFly;
    public Transform player;
    public GameObject Circinae;
    PlayerDie playerDie;
    public BombDestructable goal;
    bool starting;
    bool inverted;
    // Start is called before the first frame update
    void Start()
    {
        _playerFly.enabled = false;
        playerDie = gameObject.GetComponent<PlayerDie>();
        StartCoroutine(startLevel());
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is pushed every frame, so BasicPlaneFollow2 on the Circinae follows whatever
        // the coroutine last set.
        Circinae.GetComponent<BasicPlaneFollow2>().inverted = inverted;
        if (starting)
        { 
            transform.position = Circinae.transform.position;
        }
    }
    IEnumerator startLevel()
    {
        transform.position = Circinae.transform.position;
        starting = true;
        inverted = true;
        yield return new WaitForSeconds(2);
        _playerFly.enabled = true;
        starting = false;
        yield return new WaitForSeconds(10);
        inverted = false;
    }
    IEnumerator endLevel()
    {
        int highestLevel = PlayerPrefs.GetInt("HighestLevel", 0);
        // Only finishing the highest unlocked level raises HighestLevel, by one; replaying an
        // earlier level unlocks nothing.
        if (PlayerPrefs.GetInt("CurrentLevel") == highestLevel)
        {
            PlayerPrefs.SetInt("HighestLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
        }
        _playerFly.overide = true;
        // With overide set, playerFly stops reading the mouse and steers toward this screen point
        // instead.
        _playerFly.targetPos = _playerFly.cam.WorldToScreenPoint(Circinae.transform.position);
        _playerFly.flySpeed = 9;
        yield return new WaitForSeconds(3);
        _playerFly.flySpeed = 11;
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(0);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "FriendlyPlane")
        {
            if (goal.baseDestroyed)
            {
                StartCoroutine(endLevel());
            }

        }
    }
}
