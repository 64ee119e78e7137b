/*
 * Plays a one-shot jet: jet activates the object and plays its particle systems, and the endJet
 * coroutine hides it again after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JetCtrl : MonoBehaviour
{
    public ParticleSystem[] particles;
    private bool jeting = false;
    public void jet()
    {
        // Calls made while a jet is running are ignored, so the timer never restarts part way.
        if (!jeting)
        {
            jeting = true;
            gameObject.SetActive(jeting);
            foreach (ParticleSystem item in particles)
            {
                item.Play();
            }
            StartCoroutine("endJet");
        }
    }

    IEnumerator endJet()
    {
        yield return new WaitForSeconds(1.5f);
        jeting = false;
        gameObject.SetActive(jeting);
    }
}
