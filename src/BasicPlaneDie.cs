/*
 * Gives an enemy plane health that regains one point every healTime seconds up to maxHealth;
 * ChangeHealth applies hits, and at zero or below the plane pays its value to the MoneyManager and
 * is destroyed.
 */
using UnityEngine;

public class BasicPlaneDie : MonoBehaviour
{
    public int health;
    public int maxHealth;
    public GameObject deathEffect;
    public float healTime;
    private float timer;
    public int value;
    void Update()
    {
        if (timer > healTime)
        {
            timer = 0;
            if (health < maxHealth)
            {
                health += 1;
            }
        }
        timer += Time.deltaTime;
    }

    public void ChangeHealth(int damage)
    {
        // Resetting the timer here means healing resumes only after healTime seconds pass without
        // a hit.
        timer = 0;
        // A plane already at zero is removed at the end of the frame; later hits pay nothing more.
        if (health < 1)
        {
            return;
        }
        // Damage arrives as a negative amount, as MissleExplode passes -damage.
        health += damage;
        Debug.Log(health);
        if (health < 1)
        {
            if (deathEffect != null)
            {
                // The effect clone is removed after 2 seconds.
                Destroy(Instantiate(deathEffect, gameObject.transform.position, gameObject.transform.rotation), 2);
            }
            GameObject.FindGameObjectWithTag("MoneyManager").GetComponent<MoneyManager>().ChangeMoney(value);
            Destroy(gameObject);
        }
    }
}
