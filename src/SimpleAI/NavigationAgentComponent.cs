using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Takes a unit to a position: plans the path with the scene's PathManagerComponent and hands it to
/// the SteeringAgentComponent. Sends OnNavigationRequestSucceeded or OnNavigationRequestFailed to
/// its object for each request; the steering agent sends OnSteeringRequestSucceeded on arrival.
/// </summary>
[RequireComponent(typeof(SteeringAgentComponent))]
public class NavigationAgentComponent : MonoBehaviour
{
	private SteeringAgentComponent m_steeringAgent;
	private PathManagerComponent m_pathManager;

	private bool m_hasActiveRequest;
	private Vector3 m_target;
	private float m_replanInterval;
	private float m_replanLeftTime;

	void Awake()
	{
		m_steeringAgent = GetComponent<SteeringAgentComponent>();
	}

	/// <summary>
	/// Replaces any request. False when the target is blocked, off the grid or cannot be reached.
	/// While the unit walks, the path is planned again every replanInterval seconds from where it is.
	/// </summary>
	public bool MoveToPosition(Vector3 target, float replanInterval)
	{
		CancelActiveRequest();
		m_target = target;
		m_replanInterval = replanInterval;
		m_replanLeftTime = replanInterval;
		m_hasActiveRequest = planPath();
		SendMessage(m_hasActiveRequest ? "OnNavigationRequestSucceeded" : "OnNavigationRequestFailed");
		return m_hasActiveRequest;
	}

	public void CancelActiveRequest()
	{
		m_hasActiveRequest = false;
		m_steeringAgent.Stop();
	}

	void Update()
	{
		if (!m_hasActiveRequest)
		{
			return;
		}
		m_replanLeftTime -= Time.deltaTime;
		if (m_replanLeftTime <= 0)
		{
			m_replanLeftTime = m_replanInterval;
			if (!planPath())
			{
				CancelActiveRequest();
				SendMessage("OnNavigationRequestFailed");
			}
		}
	}

	void OnSteeringRequestSucceeded()
	{
		m_hasActiveRequest = false;
	}

	private bool planPath()
	{
		if (m_pathManager == null)
		{
			m_pathManager = FindObjectOfType(typeof(PathManagerComponent)) as PathManagerComponent;
		}
		List<Vector3> path = new List<Vector3>();
		if (m_pathManager == null || !m_pathManager.PlanPath(transform.position, m_target, path))
		{
			return false;
		}
		m_steeringAgent.SteerAlongPath(path);
		return true;
	}
}
