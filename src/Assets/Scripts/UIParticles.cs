/*
 * Moves the particle object to a target's position and plays there.
 */
using UnityEngine;

public class UIParticles : MonoBehaviour
{
    public ParticleSystem particles;

    public void PlayParticles(Transform target)
    {
        transform.position = target.position;
        particles.Play();
    }
}
