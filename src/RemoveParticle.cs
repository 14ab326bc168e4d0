/*
 * Kills this system's particles that lie within 0.5 units of any collision point with the player.
 * It uses the particle array refreshed every frame in Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemoveParticle : MonoBehaviour
{
    private ParticleSystem ps;
    private ParticleSystem.Particle[] m_Particles;
    private int numParticlesAlive;
    private Vector2 collisionLocation;
    private List<ParticleCollisionEvent> collisionEvents;
    // Use this for initialization
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>(ps.main.maxParticles);
    }

    void Update()
    {
        m_Particles = new ParticleSystem.Particle[ps.main.maxParticles];
        numParticlesAlive = ps.GetParticles(m_Particles);
        Debug.Log(numParticlesAlive);
        Debug.Log(collisionEvents.Count);
    }
    private void OnParticleCollision(GameObject other)
    {
        if (other.tag == "Player")
        {
            ps.GetCollisionEvents(other, collisionEvents);
            // The array and count come from the latest Update. Matching particles get zero
            // lifetime and are removed when the array is written back.
            for (int i = 0; i < numParticlesAlive; i++)
            {
                if (collisionEvents.Exists(e => Vector3.Distance(m_Particles[i].position, e.intersection) < 0.5f))
                {
                    m_Particles[i].remainingLifetime = 0;
                }
            }
            ps.SetParticles(m_Particles, numParticlesAlive);
        }
    }
}
