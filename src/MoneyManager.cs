/*
 * Adds amount to money, which may be negative, shows it as a dollar label and saves it under Money
 * in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyManager : MonoBehaviour
{
    public Text text;
    public int money;

    public void ChangeMoney(int amount)
    {
        money += amount;
        text.text = "$" + money.ToString();
        PlayerPrefs.SetInt("Money", money);
    }
}
