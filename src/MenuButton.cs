/*
 * Quits the application, or brings this panel to the front with backPannel directly behind it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{
    public void Exit()
    {
        Application.Quit();
    }

    public Transform backPannel;
    public void GoToFront()
    {
        gameObject.transform.SetAsLastSibling();
        // With 5 siblings this object takes index 4 and backPannel index 3.
        backPannel.transform.SetSiblingIndex(gameObject.transform.parent.childCount - 2);
    }
}
