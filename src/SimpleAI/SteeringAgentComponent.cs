using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks the unit along a path at up to m_maxSpeed by setting its Rigidbody's velocity, on the XZ
/// plane, and sends OnSteeringRequestSucceeded to its object when the last point is reached.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class SteeringAgentComponent : MonoBehaviour
{
	private const float ArriveDistance = 0.01f;

	public float m_maxSpeed = 1f;

	private Rigidbody m_rigidbody;
	private List<Vector3> m_path;
	private int m_nextPoint;

	void Awake()
	{
		m_rigidbody = GetComponent<Rigidbody>();
	}

	public void SteerAlongPath(List<Vector3> path)
	{
		m_path = path;
		m_nextPoint = 0;
	}

	public void Stop()
	{
		m_path = null;
		m_rigidbody.velocity = Vector3.zero;
	}

	void Update()
	{
		if (m_path == null)
		{
			return;
		}
		Vector3 offset = offsetToNextPoint();
		while (offset.magnitude < ArriveDistance)
		{
			++m_nextPoint;
			if (m_nextPoint == m_path.Count)
			{
				Stop();
				SendMessage("OnSteeringRequestSucceeded");
				return;
			}
			offset = offsetToNextPoint();
		}
		// The last step of a frame is cut short so the unit stops on the point instead of passing it.
		float speed = m_maxSpeed;
		if (Time.deltaTime > 0)
		{
			speed = Mathf.Min(speed, offset.magnitude / Time.deltaTime);
		}
		m_rigidbody.velocity = offset.normalized * speed;
	}

	private Vector3 offsetToNextPoint()
	{
		Vector3 offset = m_path[m_nextPoint] - transform.position;
		offset.y = 0;
		return offset;
	}
}
