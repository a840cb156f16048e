/*
 * Detaches a spawned effect from its parent after a start delay, then destroys it; both times
 * count from spawn on one timer.
 */
using UnityEngine;

public class DetachPrefabParticle : CmnBase
{
	// Effect Particle.
	public ParticleSystem m_particle;

	public float m_destroyTime = 2.0f;

	public float m_beginTime = 0.0f;

	// Counter.
	private float m_time;

	private bool m_isDetach;


	void Awake()
	{
		if ( m_particle != null ) 
		{
			// An assigned particle's delay and lifetime replace the inspector values.
			m_beginTime = m_particle.startDelay;
			m_destroyTime = m_particle.startLifetime;
		}
	}


	// Update is called once per frame
	void Update ()
	{
		m_time += GetDeltaTime();
		if ( m_time >= m_beginTime && !m_isDetach ) 
		{
			transform.parent = null;
			m_isDetach = true;
		}

		if ( m_time >= m_destroyTime ) 
		{
			Destroy(this.gameObject);
		}
	}
}
