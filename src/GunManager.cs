using UnityEngine;

public class GunManager : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
        // Translating by a zero vector leaves the position unchanged.
        gameObject.transform.Translate(new Vector3(0, 0, 0));
    }

}
