using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ProximityWinTrigger : MonoBehaviour
{
    public Transform player;
    public Transform playerTarget;
    private bool triggered;

    public ProximityWinTrigger ()
    {
    }

    public virtual void Update ()
    {
        // The first frame near starts the one coroutine that loads the win level.
        if (!triggered && !(Vector3.Distance(this.transform.position, player.position) >= 6)) {
            triggered = true;
            StartCoroutine(dead());
        }
    }

    public virtual IEnumerator dead ()
    {
        // These are static FadeInOut fields, shared by every user.
        FadeInOut.fadeDir = 1;
        FadeInOut.fadeSpeed = 0.2f;
        yield return new WaitForSeconds(4);
        Application.LoadLevel("win-1");
    }
}
