/*
 * Holds a wave's state, countdown, trigger string and following wave indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveProgress {

	public int state;
	public int before;
	public float countdown;
	public string trigger;
	public List<int> next = new List<int>();
	public int index = 1;

}
