/*
 * On a timer, plays a random clip from sfx at this position, with the volume read from the SFX
 * preference. When rand is set, it also recolors the particle and moves the object to a random
 * point.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleSoundScript : MonoBehaviour
{
    public AudioClip[] sfx;

    public ParticleSystem particle;

    public bool rand;

    public virtual void Start()
    {
        // The first call comes after startDelay seconds, and later calls come every startLifetime
        // seconds.
        InvokeRepeating("Sound", particle.startDelay, particle.startLifetime);
    }

    public virtual void Sound()
    {
        AudioSource.PlayClipAtPoint(sfx[UnityEngine.Random.Range(0, sfx.Length)], transform.position, PlayerPrefs.GetInt("SFX"));
        if (rand)
        {
            particle.startColor = new Color(UnityEngine.Random.Range(0, 1f), UnityEngine.Random.Range(0, 1f), UnityEngine.Random.Range(0, 1f));
            transform.position = new Vector3(UnityEngine.Random.Range(-8.99f, 8.99f), UnityEngine.Random.Range(5.25f, -5.25f), 0);
        }
    }

    public virtual void Main()
    {
    }
}
