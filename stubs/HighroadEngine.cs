// Stand-in for the Highroad Engine vehicle asset (namespace MoreMountains.HighroadEngine): only the
// members the game reads and writes. Physics is not simulated here: nothing drives the car, and
// the host sets Isdrifting and drift_points when the player drifts.
using UnityEngine;

namespace MoreMountains.HighroadEngine
{
    public class CarBehaviour : MonoBehaviour
    {
        public static CarBehaviour instance;

        public int drift_points;
        public bool Isdrifting;
        public float _engineSoundPitch = 1f;

        void Awake()
        {
            instance = this;
        }
    }

    public class CarController : MonoBehaviour
    {
        public float MaximumVelocity;
        public float Acceleration;
        public float SteeringSpeed;
    }
}
