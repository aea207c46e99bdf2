using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On touching an object whose tag is in targets, spawns an explosion effect removed after 2
/// seconds, subtracts damage from a Player's PlayerDie or an EnemyPlane's BasicPlaneDie, and
/// destroys the missile; other listed tags only get the explosion.
/// </summary>
public class MissleExplode : MonoBehaviour
{ 
    public List<string> targets;
    public GameObject boomEffect;
    public int damage;
    public bool goodGuy;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (targets.Contains(collision.gameObject.tag))
        {
            
            var clone = Instantiate(boomEffect, gameObject.transform.position, gameObject.transform.rotation);
            if (collision.gameObject.tag == "Player")
            {
                collision.gameObject.GetComponent<PlayerDie>().changeHealth(-damage);
            }
            if (collision.gameObject.tag == "EnemyPlane")
            {
                collision.gameObject.GetComponent<BasicPlaneDie>().ChangeHealth(-damage);
            }
            Destroy(clone, 2);
            Destroy(gameObject);
        }     
    }
}
