// Stand-in for the vehicle-physics asset (EVP): components that hold the values the scripts set;
// driving the car from them is the physics engine's.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public float forwardInput, reverseInput, handbrakeInput, steerInput;
    }

    public class RigidbodyPause : MonoBehaviour
    {
        public bool pause;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target, targetFixedPosition;
    }
}
