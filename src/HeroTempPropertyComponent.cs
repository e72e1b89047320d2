/*
 * Holds a timed bundle of stat values tagged with a name. Update counts bufferPeriod down and
 * removes the component once under 0.1 seconds remain.
 */
using System;
using UnityEngine;

public class HeroTempPropertyComponent : MonoBehaviour
{
	public int defense;

	public int force;

	public int speed;

	public int cirt;

	public int dorgerate;

	public string mPropertyName;

	public float bufferPeriod;

	public HeroTempPropertyComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.bufferPeriod -= Time.deltaTime;
		// A 5-second buffer is removed once about 4.9 seconds have passed.
		if (this.bufferPeriod < 0.1f)
		{
			UnityEngine.Object.Destroy(this);
		}
	}

	/// <summary>
	/// The parameter thedorgerate comes before thecrit, unlike the field order.
	/// </summary>
	public void init(float thebufferperiod, int thedefense, int theforce, int thespeed, int thedorgerate, int thecrit, string propertyName = "heroBuffer")
	{
		this.bufferPeriod = thebufferperiod;
		this.defense = thedefense;
		this.force = theforce;
		this.speed = thespeed;
		this.dorgerate = thedorgerate;
		this.cirt = thecrit;
		this.mPropertyName = propertyName;
	}

	public string getPropertyName()
	{
		return this.mPropertyName;
	}
}
