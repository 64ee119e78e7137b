/*
 * Replays the attached particle system for as long as the object lives, each time after a random
 * wait of 2 to 9 whole seconds (integer Random.Range excludes 10).
 */
using UnityEngine;

public class BubbleParticle : MonoBehaviour
{
    private ParticleSystem ps;

    void Start()
    {
        ps = this.GetComponent<ParticleSystem>();
        toEffect();
    }

    void toEffect()
    {
        Invoke("toNormal", Random.Range(2, 10));
    }

    void toNormal()
    {
        ps.Play();
        toEffect();
    }
}
