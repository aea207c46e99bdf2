/*
 * Colors a level button as unlocked or locked by comparing its level with the saved HighestLevel,
 * and loads that scene only when unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelButton : MonoBehaviour
{
    public int level;
    public Image image;
    // Start is called before the first frame update
    void Start()
    {
        // On first run the key is missing, so level 1 becomes unlocked.
        if (PlayerPrefs.GetInt("HighestLevel",0) == 0)
        {
            PlayerPrefs.SetInt("HighestLevel", 1);
        }
        if (PlayerPrefs.GetInt("HighestLevel", 0) >= level)
        {
            
            image.color = unlocked;
        }
        else
        {
            image.color = locked;
        }
        Debug.Log(PlayerPrefs.GetInt("HighestLevel"));

    }
    public Color locked;
    public Color unlocked;

    public void LoadLevel()
    {
        if (PlayerPrefs.GetInt("HighestLevel",0) >= level)
        {
            
            SceneManager.LoadScene(level);
            // PlayerEnterExit later compares CurrentLevel with HighestLevel to decide whether
            // finishing unlocks the next level; LoadScene completes in a later frame, so this
            // write still runs.
            PlayerPrefs.SetInt("CurrentLevel", level);
            
        }
        
    }
}
