/*
 * Copies CarBehaviour's current drift_points into the driftPoint text every frame, so the
 * on-screen score stays current.
 */
using UnityEngine;
using UnityEngine.UI;

public class drifting_points : MonoBehaviour
{
    #region singelton

    public static drifting_points instance;

    #endregion

    public Text driftPoint;

    void Start()
    {
        instance = this;
    }

    void Update()
    {
        driftPoint.text = MoreMountains.HighroadEngine.CarBehaviour.instance.drift_points.ToString();
    }
}
