using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SplashLoader : MonoBehaviour
{
    public SplashLoader ()
    {
    }

    /// <summary>
    /// Unity runs Start as a coroutine, so waiting never blocks.
    /// </summary>
    public virtual IEnumerator Start ()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevel("MainMenu");
    }
}
