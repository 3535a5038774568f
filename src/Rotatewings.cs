using UnityEngine;

/// <summary>
/// Turns the menu's car turntable about y while enabled.
/// </summary>
public class Rotatewings : MonoBehaviour
{
    public float speed = 20;

    void Update()
    {
        transform.Rotate(0, speed * Time.deltaTime, 0);
    }
}
