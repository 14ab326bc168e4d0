/*
 * Pulls this object's particles toward the player each physics step, and adds 0.5 power for each
 * particle collision with the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstObstacle_Attractor : MonoBehaviour
{
    private ParticleSystem ps;
    private ParticleSystem.Particle[] m_Particles;
    private int numParticlesAlive;

    private float speed = 8.0f;

    private AudioSource audioSource;
    public AudioClip audioClip1;
    void Start ()
    {
        // ps stays null for the first half second, so FixedUpdate does nothing until this
        // coroutine assigns it.
        StartCoroutine(particleWait());
        audioSource = GetComponent<AudioSource>();
    }
    void FixedUpdate()
    {
        if (ps != null)
        {
            m_Particles = new ParticleSystem.Particle[ps.main.maxParticles];
            numParticlesAlive = ps.GetParticles(m_Particles);

            // Inside FixedUpdate, deltaTime is the fixed step. For example, with speed 8 and a
            // 0.02 s step, each particle moves at most 0.16 units.
            float step = speed * Time.deltaTime;
            for (int i = 0; i < numParticlesAlive; i++)
            {
                m_Particles[i].position = Vector3.MoveTowards(m_Particles[i].position, Player.playerRB.position , step);
            }
            ps.SetParticles(m_Particles, numParticlesAlive);
        }
    }
    private void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("Player"))
        {
            audioSource.PlayOneShot(audioClip1);
            Player.playerPower += 0.5f;
        }
    }
    IEnumerator particleWait()
    {
        yield return new WaitForSeconds(0.5f);
        ps = GetComponent<ParticleSystem>();
    }
}
