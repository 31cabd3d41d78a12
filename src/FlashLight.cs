using UnityEngine;

/// <summary>
/// Intensity drops by LightMult per second, so 2 from 8 reaches 0 after 4 s.
/// </summary>
[RequireComponent(typeof(Light))]
public class FlashLight : MonoBehaviour
{

    // Light component multiplier. It'll decrease light component's intensity.
    public float LightMult = 2f;


    // Update is called once per frame
    void Update ()
    {

        // If no light component found, return.
        if (!GetComponent<Light>())
            return;

        // Decrease intensity based on time and Light component's intensity.
        GetComponent<Light>().intensity -= LightMult * Time.deltaTime;

	}


}
