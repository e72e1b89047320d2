/*
 * Burns an enemy over time. init sets the remaining time and the blood lost per tick. Update then
 * subtracts that blood through the object's MilitaryObject once per second, stopping when time
 * runs out or the hero found in the scene is dying.
 */
using System;
using UnityEngine;

public class FireHellClientComponent : MonoBehaviour
{
	private float fireLeftTime;

	private float loadTime;

	private float minusBloodPeriod;

	private int bloodpersec;

	private MilitaryObject soldierComponent;

	private HeroComponent currentHeroComponent;

	public FireHellClientComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.fireLeftTime -= Time.deltaTime;
		// Without a hero from init, the component only counts down its time.
		if (this.currentHeroComponent == null)
		{
			return;
		}
		if (this.currentHeroComponent.state == HeroComponent.HeroState.Dieing)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		if (this.fireLeftTime <= 0f)
		{
			UnityEngine.Object.Destroy(this);
		}
		this.loadTime += Time.deltaTime;
		if (this.loadTime >= this.minusBloodPeriod)
		{
			this.loadTime = 0f;
			if (this.soldierComponent != null)
			{
				this.soldierComponent.reduceObjectBlood(this.bloodpersec);
			}
		}
	}

	public void init(float leftTime, int thebloodpersec)
	{
		this.fireLeftTime = leftTime;
		this.bloodpersec = thebloodpersec;
		// loadTime starts equal to the 1-second period, so the first Update after init deals
		// damage at once.
		this.loadTime = 1f;
		this.minusBloodPeriod = 1f;
		this.soldierComponent = base.GetComponent<MilitaryObject>();
		this.currentHeroComponent = (UnityEngine.Object.FindObjectOfType(typeof(HeroComponent)) as HeroComponent);
	}
}
