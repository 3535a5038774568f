using UnityEngine;

public class settings : MonoBehaviour
{
    public static settings instance;

    public GameObject settingPanel;

    void Awake()
    {
        instance = this;
    }
}
