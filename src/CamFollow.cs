using UnityEngine;

public class CamFollow : MonoBehaviour
{
    public Transform target;
    public Camera cam;
    public float sizeMult;
    public float minSize;
    public float maxSize;
    public bool zoom;
    public float depth = -10;
    public Vector3 camOffset;

    void LateUpdate()
    {                    
        // The camera z is forced to depth so that it stays in front of the 2D scene.
        Vector3 clampedPos = new Vector3(target.position.x, target.position.y, depth); // we have the camFollow file set the cams z depth for us

        transform.position = clampedPos + camOffset; // cam now follows target
        if (zoom)
        {
            // Zooms out the farther the mouse is from the screen centre, clamped between minSize
            // and maxSize.
            cam.orthographicSize = Mathf.Clamp(Vector3.Distance(Input.mousePosition, new Vector3(Screen.width / 2, Screen.height / 2, -10)) * sizeMult, minSize, maxSize);     
        }
    }
}
