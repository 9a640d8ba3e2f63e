using System;
using UnityEngine;

[Serializable]
public class mertsaushiy_svet : MonoBehaviour
{
    public Light _light;
    public float lightDelay;
    private float time;
    public float changeSize;

    public mertsaushiy_svet ()
    {
        lightDelay = 1f;
        changeSize = 0.1f;
    }

    public virtual void Update ()
    {
        // Acts at most once per lightDelay seconds; time holds the next allowed change.
        if (Time.time > time) {
            // Below 0.11 it brightens, otherwise dims: with changeSize 0.1, 0.05 becomes 0.15,
            // then 0.05 again.
            if (_light.intensity < 0.11f)
                _light.intensity += changeSize;
            else
                _light.intensity -= changeSize;
            time = Time.time + lightDelay;
        }
    }
}
