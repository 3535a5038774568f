/*
 * Exposes rightvar through a static instance that Awake sets.
 */
using UnityEngine;

public class boosterSystem : MonoBehaviour
{
    public static boosterSystem instance;

    public float rightvar;

    void Awake()
    {
        instance = this;
    }
}
