/*
 * Recolours live particles every frame by the half they are in: white below y = 0, black above it,
 * and unchanged at exactly 0.
 */
using UnityEngine;

public class ParticleEffectColorScript : MonoBehaviour {

    public ParticleSystem m_currentParticleEffect;

	// Update is called once per frame
	void Update () {
        // Copies the particles into a fresh array sized to the current count, edits the copies,
        // then writes them back; edits to the array have no effect until SetParticles.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[m_currentParticleEffect.particleCount];
        m_currentParticleEffect.GetParticles(particles);

        for (int i = 0; i < particles.Length; i++)
        {
            if(particles[i].position.y < 0)
            {
                particles[i].color = Color.white;
            }

            else if (particles[i].position.y > 0)
            {
                particles[i].color = Color.black;
            }
        }
        

         m_currentParticleEffect.SetParticles(particles, m_currentParticleEffect.particleCount);
	}
}
