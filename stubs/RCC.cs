// Stand-in for the car-physics package (RCC), which is not rebuilt: the settings hold the two
// steering flags, and the two controllers are plain components with nothing inside. See README.md.
using UnityEngine;

public class RCC_Settings
{
    internal static RCC_Settings instance;

    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;

    public static RCC_Settings Instance
    {
        get { return instance ?? (instance = new RCC_Settings()); }
    }
}

public class RCC_AICarController : MonoBehaviour
{
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}
