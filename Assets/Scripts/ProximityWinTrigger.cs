using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ProximityWinTrigger : MonoBehaviour
{
    public Transform player;
    public Transform playerTarget;
    private bool triggered;

    public virtual void Update ()
    {
        // The first frame near starts the one coroutine that loads the win level.
        if (!triggered && Vector3.Distance(transform.position, player.position) < 6) {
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
