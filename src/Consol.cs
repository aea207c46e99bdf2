/*
 * Shows the mission briefing at Start and, once goal.baseDestroyed becomes true, replaces it with
 * the return message, rewriting it every frame after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class Consol : MonoBehaviour
{
    public Text text;
    public BombDestructable goal;
    // Start is called before the first frame update
    void Start()
    {
        text.text = "Condor. This is misson command. Your target is an enemy warehouse. It is marked by the yellow arrow onyour radar.";
    }
    private void Update()
    {
        if (goal.baseDestroyed)
        {
            text.text = "Return to the Circinae. It will take you back to base. It is marked on your radar.";
        }
    }
}
