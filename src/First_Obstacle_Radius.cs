/*
 * While the player stays in this trigger, adds power at 5 per second and draws this object's
 * particles toward the player's recorded position.
 */
using UnityEngine;

public class First_Obstacle_Radius : MonoBehaviour
{
    public float speed = 5.0f;
    private Vector2 radiusPosition;
    private Vector2 playerPosition;
    
    private ParticleSystem ps;
    
    private ParticleSystem.Particle[] m_Particles;
    
    private int numParticlesAlive;

    private void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.tag.Equals("Player"))
        {
            Player.playerPower += 5 * Time.deltaTime;
            playerPosition = Player.playerPosition;
            m_Particles = new ParticleSystem.Particle[ps.main.maxParticles];
            numParticlesAlive = ps.GetParticles(m_Particles);

            // This runs once per physics step while the player overlaps, for example moving 5 ×
            // 0.02 = 0.1 units. The particles stop moving once the player leaves.
            float step = speed * Time.deltaTime;
            for (int i = 0; i < numParticlesAlive; i++)
            {
                m_Particles[i].position = Vector3.MoveTowards(m_Particles[i].position, playerPosition, step);
            }
            ps.SetParticles(m_Particles, numParticlesAlive);
        }
    }
}
