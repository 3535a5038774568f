using UnityEngine;

public class profile_report : MonoBehaviour
{
    public static profile_report instance;

    public GameObject profile_report_panel;

    void Awake()
    {
        instance = this;
    }
}
