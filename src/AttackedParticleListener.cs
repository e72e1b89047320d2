/*
 * Plays every assigned particle system that is not already playing, so a repeat call leaves
 * running effects untouched. A null array does nothing.
 */
using UnityEngine;

public class AttackedParticleListener : MonoBehaviour
{
	public ParticleSystem[] particles;

	public AttackedParticleListener()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void playParticle()
	{
		if (this.particles != null)
		{
			foreach (ParticleSystem particle in this.particles)
			{
				if (!particle.isPlaying)
				{
					particle.Play();
				}
			}
		}
	}
}
