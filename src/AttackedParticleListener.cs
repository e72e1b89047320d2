using UnityEngine;

/// <summary>
/// Plays every assigned particle system that is not already playing; a null array does nothing.
/// </summary>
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
			ParticleSystem[] array = this.particles;
			foreach (ParticleSystem particle in array)
			{
				if (!particle.isPlaying)
				{
					particle.Play();
				}
			}
		}
	}
}
