/*
 * Animates a combo burst: startWithNum emits three particles. Each frame, particles with more than
 * 0.5 s of life left grow and have their velocity rescaled, and older ones are pulled toward
 * boxPosition with a rising strength. light follows bubbleView, and the parent object is destroyed
 * after one particle lifetime.
 */
using UnityEngine;

public class ComboParticle : MonoBehaviour
{
    private ParticleSystem _particleSystem;
    public Transform light;
    public Transform bubbleView;
    private bool _emmited = false;
    float currentTime = 0;

    /// <summary>
    /// GetParticles fills at most 1000 entries, and the count it returns bounds the loop.
    /// </summary>
    ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1000];
    /// <summary>
    /// 0.0015625 is 1/640, so this point is (-0.421875, 0.8125, 0.15625).
    /// </summary>
    public Vector3 boxPosition = 0.0015625f * new Vector3(-270, 520, 100);
    /// <summary>
    /// Pull strength starts at -1 and gains 2 every 0.1 s, reaching 1 after 0.1 s and 19 after 1 s.
    /// While it is -1, pulled particles move away from boxPosition.
    /// </summary>
    float _count = -1;

    void Start()
    {
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
        Destroy(transform.parent.gameObject, _particleSystem.startLifetime);
    }

    public void startWithNum(int comboNum)
    {
        _particleSystem.Emit(3);
    }
    void Update()
    {
        // 0.421875 is 270/640.
        light.position = bubbleView.position - new Vector3(0, 0.421875f, 0);
        int count = _particleSystem.GetParticles(particles);
        currentTime += Time.deltaTime;
        if (currentTime >= 0.1f)
        {
            currentTime = 0;
            _count += 2;
        }
        for (int i = 0; i < count; i++)
        {
            ParticleSystem.Particle particle = particles[i];
            
            if (particle.remainingLifetime > 0.5f)
            {
                particle.size += 1 * Time.deltaTime;
                if (particle.size >= 0.1f)
                {
                    particle.size = 0.1f;
                }
                // The factor is below 1, and so damps the velocity, while remaining life is under
                // 0.875 s; above that it boosts it.
                particle.velocity = particle.velocity * (particle.remainingLifetime * 0.8f + 0.3f);
                
            }
            else
            {
                // Velocity is assigned rather than added, so speed scales with the distance to
                // boxPosition times _count.
                particle.velocity = (boxPosition - particle.position) * _count;
                particle.size -= 0.2f * Time.deltaTime;
                if (particle.size <= 0.02f)
                {
                    particle.size = 0.02f;
                }
            }
            // Particle is a struct, so the change is kept only by writing it back.
            particles[i] = particle;
        }

        _particleSystem.SetParticles(particles, count);
    }
}
