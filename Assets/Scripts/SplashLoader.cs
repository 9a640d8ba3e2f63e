/*
 * Shows the splash scene for one second, then loads the MainMenu scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SplashLoader : MonoBehaviour
{
    public virtual IEnumerator Start ()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevel("MainMenu");
    }
}
