// Stand-in for the Realistic Car Controller asset (car camera, touch controls, car controller):
// only the members the game uses. No camera is rendered and no car is driven; the camera keeps
// what it is told to follow, and the host sets a button's `pressing` while it holds that button.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public static RCC_Camera instance;

    public enum CameraMode { TPS, FIXED }

    public Transform playerCar;
    public float distance = 6f;
    public float height = 2f;
    public CameraMode cameraMode = CameraMode.TPS;

    void Awake()
    {
        instance = this;
    }
}

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}
