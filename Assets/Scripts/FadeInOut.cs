using System;
using UnityEngine;

[Serializable]
public class FadeInOut : MonoBehaviour
{
    // Shared by every user: 1 fades the screen out, -1 fades it in, 0 holds it.
    public static int fadeDir;
    public static float fadeSpeed;
    public float alpha;

    public virtual void Update ()
    {
        alpha = Math.Clamp(alpha + fadeDir * fadeSpeed * Time.deltaTime, 0f, 1f);
    }
}
