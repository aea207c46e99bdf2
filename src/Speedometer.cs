/*
 * Turns the speed needle five degrees per unit of speed change each frame; a rise of 2 turns it by
 * -10 degrees.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour
{
    public playerFly player;
    public RectTransform rect;
    float previousSpeed;
    void Update()
    {
        rect.Rotate(new Vector3(0.0f, 0.0f, (previousSpeed - player.flySpeed) * 5), Space.World); // we rotate our speed meter
        previousSpeed = player.flySpeed;
    }
}
