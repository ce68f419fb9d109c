/*
 * Sets the particle system's start colour once in Awake from this object's half: white below y =
 * 0, black above it, and left as is at exactly 0.
 */
using UnityEngine;

public class PhaseParticleEffectColorScript : MonoBehaviour {

    public ParticleSystem m_currentParticleEffect;

	void Awake () {

	    if(transform.position.y < 0)
        {
            m_currentParticleEffect.startColor = Color.white;
        }
        else if(transform.position.y > 0)
        {
            m_currentParticleEffect.startColor = Color.black;
        }
	}
}
