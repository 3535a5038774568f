using UnityEngine;

public class lerpCamera : MonoBehaviour
{
    public static lerpCamera instance;

    /// <summary>
    /// gameplayManager switches its fourth child, so it needs at least four children.
    /// </summary>
    public GameObject Managers;
    public GameObject l_cam3;

    void Awake()
    {
        instance = this;
    }
}
