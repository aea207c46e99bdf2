using UnityEngine;
using UnityEngine.UI;

public class PlayerDie : MonoBehaviour
{
    public Slider healthBar;
    public int maxHealth;
    public float currentHealth;
    public float repairTime;
    private float timer;
    // Start is called before the first frame update
    void Start()
    {
        healthBar.maxValue = maxHealth;
        ResetHealth();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > repairTime)
        {
            timer = 0;
            // Regen stops at maxHealth; death at zero health is not handled here.
            if (currentHealth < maxHealth)
            {
                changeHealth(1);
            }
        }

    }

    public void changeHealth(int damage)
    {
        currentHealth += damage;
        healthBar.value = currentHealth;
    }
    public void ResetHealth()
    {
        currentHealth = maxHealth;
        healthBar.value = currentHealth;
    }
}
