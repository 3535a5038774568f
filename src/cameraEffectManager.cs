/*
 * Shares the isBoostEffectOn flag through a static instance Awake sets.
 */
using UnityEngine;

public class cameraEffectManager : MonoBehaviour
{
    public static cameraEffectManager instance;

    public bool isBoostEffectOn;

    void Awake()
    {
        instance = this;
    }
}
