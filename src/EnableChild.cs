/*
 * Turns on the child at index MenuManager.instance.car_counter when this object wakes.
 */
using UnityEngine;

public class EnableChild : MonoBehaviour
{
    void Awake()
    {
        transform.GetChild(MenuManager.instance.car_counter).gameObject.SetActive(true);
    }

    void Update()
    {

    }
}
