/*
 * Unity component that keeps a private MapData reference and offers a drop-goods entry point for
 * map and enemy data.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class HeroBagComponent : MonoBehaviour
{
	
	MapData currentData;

	public HeroBagComponent ()
	{
	}
	
	public void calculateDropGoods (MapData map, EnemyData enemydata)
	{
		
	}
	
}
