/*
 * Flickers a light by stepping its intensity up or down once every lightDelay seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class mertsaushiy_svet : MonoBehaviour
{
    public Light _light;
    public float lightDelay;
    private float nextChangeTime;
    public float changeSize;

    public mertsaushiy_svet ()
    {
        lightDelay = 1f;
        changeSize = 0.1f;
    }

    public virtual void Update ()
    {
        // Acts at most once per lightDelay seconds.
        if (Time.time > nextChangeTime) {
            // Below 0.11 it steps up, otherwise down, so with changeSize 0.1 an intensity of 0.1
            // alternates with about 0.2.
            if (_light.intensity < 0.11f)
                _light.intensity += changeSize;
            else
                _light.intensity -= changeSize;
            nextChangeTime = Time.time + lightDelay;
        }
    }
}
