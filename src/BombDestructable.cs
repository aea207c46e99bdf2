/*
 * Takes hits from objects tagged Bomb, paying value to the MoneyManager for each one. When health
 * reaches exactly zero, a goal target points the sonar arrow at the Circinae, sets baseDestroyed,
 * which Consol and PlayerEnterExit read, and destroys the listed objects while staying in place
 * itself; any other target destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class BombDestructable : MonoBehaviour
{
    public bool goal;
    public SonarArrow arrow;
    public Transform Circinae;
    public float health = 1;
    public bool baseDestroyed;
    public List<GameObject> destructible;
    public int value;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bomb")
        {
            health -= 1;
            GameObject.FindGameObjectWithTag("MoneyManager").GetComponent<MoneyManager>().ChangeMoney(value);
            // Exact comparison: with the default health of 1 the first bomb triggers this.
            if (health == 0)
            {
                if (goal)
                {
                    Debug.Log("Load Upgrade screen");
                    arrow.goal = Circinae;
                    baseDestroyed = true;
                    for (int index = 0; index <= destructible.Count - 1; index++)
                    {
                        Destroy(destructible[index]);
                    }
                    
                }
                else
                {
                    Destroy(gameObject);
                }
                
            }
        }
    }
}
